/*
 * Wraps the tournament player record. TournamentPlayerResult is shared by the create, update and
 * get responses, and TournamentRunResult is one leaderboard opponent's run with its player and
 * final scores.
 */
using Newtonsoft.Json;

namespace Talvirio.Api.Responses {
	public struct GetTournamentPlayerResponse : ITalvirioResponse {
		public TournamentPlayerResult TournamentPlayer { get; set; }
	}

	public struct TournamentPlayerResult {
		public string ObjectId { get; set; }
		public string ScreenName { get; set; }
		public string GameUserId { get; set; }
		public string NetworkId { get; set; }
	}

	public struct TournamentRunResult {
		public string TournamentType { get; set; }
		public TournamentPlayerResult TournamentPlayerResult { get; set; }
		public int Level { get; set; }
		public double FinalScore { get; set; }
		public double FinalSpend { get; set; }
		public int FinalSpins { get; set; }
		public string RunData { get; set; }
		public double VipPoints { get; set; }		
	}
}
