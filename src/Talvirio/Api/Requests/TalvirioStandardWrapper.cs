/*
 * Bundles a request with its verb, its map from status code to response type, an authentication
 * flag and a timeout. Values are set only by the constructor, so a default struct has null Request
 * and Responses.
 */
using System.Collections.Generic;
using Talvirio.Api.Responses;

namespace Talvirio.Api.Requests {
	public struct TalvirioStandardWrapper : ITalvirioRequestWrapper {
		public TalvirioStandardWrapper(TalvirioVerb verb, ITalvirioRequest request, Dictionary<int, System.Type> responses, bool authenticated, float timeOut) {
			this.Verb = verb;
			this.Request = request;
			this.Responses = responses;
			this.IsAuthenticated = authenticated;
			this.TimeOut = timeOut;
		}

		public TalvirioVerb Verb { get; private set; }
		public bool IsAuthenticated { get; private set; }
		public float TimeOut { get; private set; }

		public ITalvirioRequest Request { get; private set; }
		public Dictionary<int, System.Type> Responses { get; private set; }
	}
}
