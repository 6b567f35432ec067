/*
 * Rewards player status: level as a string, tier point and comp balances, and effective and
 * expiration dates.
 */
using System;

using Newtonsoft.Json;

namespace Talvirio.Api.Responses {
	public struct MarqueeRewardsResponse : ITalvirioResponse {
		public string PlayerId { get; set; }
		public string Level { get; set; }
		public int TierPointsBalance { get; set; }
		public int CompsBalance { get; set; }
		public DateTime EffectiveDate { get; set; }
		public DateTime ExpirationDate { get; set; }
	}
}
