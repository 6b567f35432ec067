using System.Collections.Generic;

namespace Talvirio.Api.Requests {
	/// <summary>
	/// What the client needs to send a request and read its answer.
	/// </summary>
	public interface ITalvirioRequestWrapper {
		TalvirioVerb Verb { get; }
		bool IsAuthenticated { get; }
		float TimeOut { get; }
		ITalvirioRequest Request { get; }
		Dictionary<int, System.Type> Responses { get; }
	}
}
