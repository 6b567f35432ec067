/*
 * Submits one email address; success is a 204 read as NoContentResponse.
 */
using System.Collections.Generic;
using Talvirio.Api.Responses;

namespace Talvirio.Api.Requests {
	public struct SubmitEmailAddressRequest : ITalvirioRequest {
		public static readonly Dictionary<int, System.Type> Responses = new Dictionary<int, System.Type> {
			{ 204, typeof(NoContentResponse) }
		};

		public string Email { get; set; }
	}
}
