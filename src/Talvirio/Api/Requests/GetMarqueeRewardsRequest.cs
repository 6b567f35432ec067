/*
 * Field-less request whose 200 response is read as MarqueeRewardsResponse.
 */
using System.Collections.Generic;
using Talvirio.Api.Responses;

namespace Talvirio.Api.Requests {
	public struct GetMarqueeRewardsRequest : ITalvirioRequest {
		public static readonly Dictionary<int, System.Type> Responses = new Dictionary<int, System.Type> {
			{ 200, typeof(MarqueeRewardsResponse) },
		};
	}
}
