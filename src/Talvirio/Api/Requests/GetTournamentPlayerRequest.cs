/*
 * Field-less tournament player lookup that maps 200 to GetTournamentPlayerResponse, plus
 * TournamentPlayerParams, the identity sent by the create, update and score requests.
 */
using System;
using System.Collections.Generic;
using Talvirio.Api.Responses;
using Newtonsoft.Json;

namespace Talvirio.Api.Requests {
	public struct GetTournamentPlayerRequest : ITalvirioRequest {

		public static readonly Dictionary<int, Type> Responses = new Dictionary<int, Type> {
			{ 200, typeof(GetTournamentPlayerResponse) }
		};
	}
	
	public struct TournamentPlayerParams {
		public string ScreenName { get; set; }
		public string GameUserId { get; set; }
		public string NetworkId { get; set; }
	}
}
