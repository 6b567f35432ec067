/*
 * Field-less config request; a 200 response is read as NetworkConfigResponse.
 */
using Talvirio.Api.Responses;

using System.Collections.Generic;

namespace Talvirio.Api.Requests {
	public struct NetworkConfigRequest : ITalvirioRequest {
		public static Dictionary<int, System.Type> Responses = new Dictionary<int, System.Type> {
			{ 200, typeof(NetworkConfigResponse)},
		};
	}
}
