using System;
using GoogleMobileAds.Api;

/// <summary>
/// Shows an interstitial at an ad hook when the hook's throttle is free.
/// </summary>
public class AdManager
{
	private static AdManager s_instance;

	public static AdManager Instance { get { return s_instance ?? (s_instance = new AdManager()); } }

	/// <summary>
	/// The throttle named after the hook decides: free when its date is missing or at least
	/// ThrottleTime minutes old. Forced, the ad shows anyway. Showing stamps the date.
	/// </summary>
	public void TriggerAdHook(string hook, bool force)
	{
		var user = UserManager.Instance.User;
		var throttle = user.LastBundleConfig.AdThrottles.Find(t => t.Name == hook);
		DateTime last;
		if (!force && user.Dates.TryGetValue(throttle.GetThrottleDateKey(), out last) && (DateTime.UtcNow - last).TotalMinutes < throttle.ThrottleTime)
		{
			return;
		}
		var ad = new InterstitialAd(user.LastBundleConfig.InterstitialAdUnitId);
		ad.LoadAd(new AdRequest.Builder().Build());
		ad.Show();
		user.Dates[throttle.GetThrottleDateKey()] = DateTime.UtcNow;
	}
}
