/*
 * Creates a tournament player from screen name, game user id and network id; a 200 response yields
 * CreateTournamentPlayerResponse.
 */
using System;
using System.Collections.Generic;
using Talvirio.Api.Responses;
using Newtonsoft.Json;

namespace Talvirio.Api.Requests {
	public struct CreateTournamentPlayerRequest : ITalvirioRequest {

		public static readonly Dictionary<int, Type> Responses = new Dictionary<int, Type> {
			{ 200, typeof(CreateTournamentPlayerResponse) }
		};

		public TournamentPlayerParams TournamentPlayer { get; set; }
	}
}
