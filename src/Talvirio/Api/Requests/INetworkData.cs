namespace Talvirio.Api.Requests {
	/// <summary>
	/// One network number with that network's credentials.
	/// </summary>
	public interface INetworkData {
		int AuthNetwork { get; }
		NetworkAuthData AuthData { get; }
	}
}
