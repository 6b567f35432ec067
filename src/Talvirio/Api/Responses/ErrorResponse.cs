/*
 * Pairs a numeric error code with its message text.
 */
using System;

namespace Talvirio.Api.Responses {
	public struct ErrorResponse : ITalvirioResponse {
		public ErrorResponse(int code, String error) {
			this.Code = code;
			this.Error = error;
		}

		public int Code { get; set; }
		public string Error { get; set; }
	}
}
