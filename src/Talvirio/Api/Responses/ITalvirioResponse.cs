namespace Talvirio.Api.Responses {
	/// <summary>
	/// Marks an answer from the server.
	/// </summary>
	public interface ITalvirioResponse {
	}
}
