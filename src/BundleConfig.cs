using System.Collections.Generic;

/// <summary>
/// Configs/BundleConfig.json: the ad unit of the interstitials and the ad throttles.
/// </summary>
public class BundleConfig
{
	public string InterstitialAdUnitId;
	public List<AdThrottle> AdThrottles;
}
