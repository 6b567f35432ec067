/*
 * Loads user data for one auth network and its credentials; a 200 response yields
 * RocketUserLoadResponse.
 */
using Talvirio.Api.Responses;
using System.Collections.Generic;

namespace Talvirio.Api.Requests {
	public struct RocketUserLoadRequest : ITalvirioRequest, INetworkData
	{
		public static readonly Dictionary<int, System.Type> Responses = new Dictionary<int, System.Type> {
			{ 200, typeof(RocketUserLoadResponse)},
		};
		public int AuthNetwork { get; set; }
		public NetworkAuthData AuthData { get; set; }
	}
}
