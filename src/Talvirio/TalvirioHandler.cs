using System;
using Talvirio.Api.Responses;

namespace Talvirio {
	/// <summary>
	/// The three outcomes of a request: an expected answer, an error, or no answer in time.
	/// </summary>
	public class TalvirioHandler {
		public TalvirioHandler(Action<ITalvirioResponse> onSuccess, Action<ErrorResponse> onError, Action<ErrorResponse> onTimeout) {
			this.OnSuccess = onSuccess;
			this.OnError = onError;
			this.OnTimeout = onTimeout;
		}

		public Action<ITalvirioResponse> OnSuccess { get; private set; }
		public Action<ErrorResponse> OnError { get; private set; }
		public Action<ErrorResponse> OnTimeout { get; private set; }
	}
}
