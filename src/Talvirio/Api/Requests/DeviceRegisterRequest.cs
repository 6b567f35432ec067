/*
 * Registers a device's push token with app version and platform; a 200 response is read as
 * DeviceRegisterResponse.
 */
using System.Collections.Generic;
using Talvirio.Api.Responses;

namespace Talvirio.Api.Requests {
	public struct DeviceRegisterRequest : ITalvirioRequest {
		public static readonly Dictionary<int, System.Type> Responses = new Dictionary<int, System.Type> {
			{ 200, typeof(DeviceRegisterResponse)},
		};

		public string PushToken { get; set; }
		public string AppVersion { get; set; }
		public string AppPlatform { get; set; }
	}
}
