/*
 * Field-less request whose 200 response is read as RocketNetworkResponse.
 */
using Talvirio.Api.Responses;
using System.Collections.Generic;

namespace Talvirio.Api.Requests {
	public struct RocketGetRequest : ITalvirioRequest {
		public static readonly Dictionary<int, System.Type> Responses = new Dictionary<int, System.Type> {
			{ 200, typeof(RocketNetworkResponse)},
		};
	}
}
