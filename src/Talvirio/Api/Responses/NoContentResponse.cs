namespace Talvirio.Api.Responses {
	/// <summary>
	/// A 204 answer, which has no body.
	/// </summary>
	public struct NoContentResponse : ITalvirioResponse {
	}
}
