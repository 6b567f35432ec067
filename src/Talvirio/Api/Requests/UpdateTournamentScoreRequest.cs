/*
 * Submits a finished tournament run: player identity, level, final score, spend and spins, VIP
 * points, and run data as a string; a 200 response yields UpdateTournamentScoreResponse.
 */
using System;
using System.Collections.Generic;
using Talvirio.Api.Responses;
using Newtonsoft.Json;

namespace Talvirio.Api.Requests {
	public struct UpdateTournamentScoreRequest : ITalvirioRequest {

		public static readonly Dictionary<int, Type> Responses = new Dictionary<int, Type> {
			{ 200, typeof(UpdateTournamentScoreResponse) }
		};

		public TournamentPlayerParams TournamentPlayer { get; set; }

		public int Level { get; set; }
		public double FinalScore { get; set; }
		public double FinalSpend { get; set; }
		public int FinalSpins { get; set; }
		public string RunData { get; set; }  //we'll format in json string lazily
		public double VipPoints { get; set; }
	}
}
