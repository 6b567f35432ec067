/*
 * Opponent run results and a pool value stored as a double.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Talvirio.Api.Responses {
	public struct GetTournamentLeaderboardResponse : ITalvirioResponse {
		public List<TournamentRunResult> Opponents { get; set; }
		public double Pool { get; set; }
	}
}
