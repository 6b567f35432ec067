/*
 * Registered device id and its push token.
 */
namespace Talvirio.Api.Responses {
	public struct DeviceRegisterResponse : ITalvirioResponse {
		public string Id { get; set; }
		public string PushToken { get; set; }
	}
}
