/// <summary>
/// The user's VIP tier, from the VIPPoints resource the user holds.
/// </summary>
public static class VIPUserEx
{
	/// <summary>
	/// The index in VIPConfig.Tiers of the highest tier whose Points the user has reached.
	/// </summary>
	public static int CalculateVIPTier(this User user)
	{
		return PlatformConstants.GetConfig<VIPConfig>().Tiers.FindLastIndex(t => user.GetResource("VIPPoints").Count >= t.Points);
	}

	public static int LastSeenVIPTier(this User user)
	{
		return user.LastSeenVIPTier;
	}
}
