/*
 * Field-less request; a 200 response becomes GetTournamentLeaderboardResponse, with opponents and
 * a pool.
 */
using System;
using System.Collections.Generic;
using Talvirio.Api.Responses;
using Newtonsoft.Json;

namespace Talvirio.Api.Requests {
    public struct GetTournamentLeaderboardRequest : ITalvirioRequest {

		public static readonly Dictionary<int, Type> Responses = new Dictionary<int, Type> {
			{ 200, typeof(GetTournamentLeaderboardResponse) }
		};
    }
}
