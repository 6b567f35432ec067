/*
 * Request with no fields whose 200 response is read as ClaimIncentiveResponse.
 */
using System.Collections.Generic;

using Talvirio.Api.Responses;

namespace Talvirio.Api.Requests {
	public struct ClaimIncentiveRequest : ITalvirioRequest {
		public static readonly Dictionary<int, System.Type> Responses = new Dictionary<int, System.Type> {
			{ 200, typeof(ClaimIncentiveResponse)}
		};
	}
}
