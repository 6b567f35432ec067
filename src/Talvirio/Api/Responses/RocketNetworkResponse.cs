/*
 * Account record returned by the rocket get, identify and save requests, with network game data
 * keyed by string and the linked network ids.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System;

namespace Talvirio.Api.Responses {
	public struct RocketNetworkResponse : ITalvirioResponse {
		public string Id { get; set; }
		public string CannonicalId { get; set; }
		public string SessionToken { get; set; }
		public string[] Apps { get; set; }
		public Dictionary<string, NetworkGameData> NetworkData { get; set; }
		public NetworkId[] NetworkIds { get; set; }

		public DateTime CreatedAt { get; set; }
		public DateTime UpdatedAt { get; set; }

		public struct NetworkId {
			/// <summary>
			/// Network code that marks an email entry.
			/// </summary>
			public const int EMAIL = 0;
			public int Network { get; set; }
			public string Id { get; set; }
		}
	}
}
