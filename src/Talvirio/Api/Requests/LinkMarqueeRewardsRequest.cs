/*
 * Links a rewards player id and a birthday string; a 200 response returns the same
 * MarqueeRewardsResponse as the get request.
 */
using System.Collections.Generic;
using Talvirio.Api.Responses;

namespace Talvirio.Api.Requests {
	public struct LinkMarqueeRewardsRequest : ITalvirioRequest {
		public static readonly Dictionary<int, System.Type> Responses = new Dictionary<int, System.Type> {
			{ 200, typeof(MarqueeRewardsResponse) },
		};

		public string PlayerId { get; set; }
		public string Birthday { get; set; }
	}
}
