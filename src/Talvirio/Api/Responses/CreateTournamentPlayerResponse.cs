/*
 * Returns the created player's TournamentPlayerResult.
 */
using Newtonsoft.Json;

namespace Talvirio.Api.Responses {
	public struct CreateTournamentPlayerResponse : ITalvirioResponse {
		public TournamentPlayerResult TournamentPlayer { get; set; }
	}
}
