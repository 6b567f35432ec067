/*
 * Holds the server's response text for a score update.
 */
using Newtonsoft.Json;
using System;

namespace Talvirio.Api.Responses {
	public struct UpdateTournamentScoreResponse : ITalvirioResponse {
		public String Response { get; set; }
	}
}
