/*
 * Updates a tournament player's screen name, game user id and network id; a 200 response yields
 * UpdateTournamentPlayerResponse.
 */
using System;
using System.Collections.Generic;
using Talvirio.Api.Responses;
using Newtonsoft.Json;

namespace Talvirio.Api.Requests {
	public struct UpdateTournamentPlayerRequest : ITalvirioRequest {

		public static readonly Dictionary<int, Type> Responses = new Dictionary<int, Type> {
			{ 200, typeof(UpdateTournamentPlayerResponse) }
		};

		public TournamentPlayerParams TournamentPlayer { get; set; }
	}
}
