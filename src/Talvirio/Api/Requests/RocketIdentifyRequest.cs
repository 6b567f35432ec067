/*
 * Sends one NetworkData per linked network, each an auth network code plus its NetworkAuthData; a
 * 200 response yields RocketNetworkResponse.
 */
using Talvirio.Api.Responses;
using System.Collections.Generic;

namespace Talvirio.Api.Requests {
	public struct RocketIdentifyRequest : ITalvirioRequest {
		public static readonly Dictionary<int, System.Type> Responses = new Dictionary<int, System.Type> {
			{ 200, typeof(RocketNetworkResponse)},
		};

		public NetworkData[] Ids { get; set; }

		public struct NetworkData : INetworkData {
			public int AuthNetwork { get; set; }
			public NetworkAuthData AuthData { get; set; }
		}
	}
}
