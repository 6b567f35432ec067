/*
 * Returns the updated player's TournamentPlayerResult.
 */
using Newtonsoft.Json;

namespace Talvirio.Api.Responses {
	public struct UpdateTournamentPlayerResponse : ITalvirioResponse {
		public TournamentPlayerResult TournamentPlayer { get; set; }
	}
}
