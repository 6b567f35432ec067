/*
 * Saves game data as a string, with the session identifier and a migrated flag; a 200 response
 * yields RocketUserSaveResponse.
 */
using Talvirio.Api.Responses;
using System.Collections.Generic;

namespace Talvirio.Api.Requests {
	public struct RocketUserSaveRequest : ITalvirioRequest {
		public static readonly Dictionary<int, System.Type> Responses = new Dictionary<int, System.Type> {
			{ 200, typeof(RocketUserSaveResponse) },
		};

		public string GameData { get; set; }
		public string SessionIdentifier { get; set; }
		public bool Migrated { get; set; }
	}
}
