namespace Talvirio.Api.Requests {
	/// <summary>
	/// Marks a body sent to the server; the route is named after the type, less "Request".
	/// </summary>
	public interface ITalvirioRequest {
	}
}
