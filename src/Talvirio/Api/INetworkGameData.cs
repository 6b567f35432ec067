namespace Talvirio.Api {
	/// <summary>
	/// Player spending, VIP tier and level, as kept by NetworkGameData and sent by RocketSaveRequest.
	/// </summary>
	public interface INetworkGameData {
		float TotalSpend { get; }
		int VipTier { get; }
		int Level { get; }
	}
}
