using System.Collections.Generic;

/// <summary>
/// Configs/VIPConfig.json: the VIP tiers from the lowest up. Percents are fractions, e.g. 0.25.
/// </summary>
public class VIPConfig
{
	public List<VIPTier> Tiers;
}

public class VIPTier
{
	public string Name;
	/// <summary>The VIPPoints a user needs for this tier.</summary>
	public double Points;
	public float DailyBonusPercent;
	public float CreditBonusPercent;
}
