/*
 * Incentive claim result; the reward amount and the experiment names and values all arrive as
 * strings.
 */
using Newtonsoft.Json;


namespace Talvirio.Api.Responses {
	public struct ClaimIncentiveResponse : ITalvirioResponse {
		public string Response { get; set; }
		public string Text { get; set; }
		public string RewardResource { get; set; }
		public string RewardAmount { get; set; }
		public string ExperimentNames { get; set; }
		public string ExperimentValues { get; set; }
	}
}
