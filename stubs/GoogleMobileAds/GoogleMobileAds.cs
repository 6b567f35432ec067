// Stand-in for the Google Mobile Ads plug-in (not the ad service): LoadAd marks the ad loaded and
// Show logs the ad unit shown when it is loaded. No ad network is reached.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class InterstitialAd
	{
		readonly string m_adUnitId;
		bool m_loaded;

		public InterstitialAd(string adUnitId) { m_adUnitId = adUnitId; }

		public void LoadAd(AdRequest request) { m_loaded = true; }

		public void Show()
		{
			if (m_loaded)
			{
				Debug.Log("Interstitial shown: " + m_adUnitId);
			}
		}
	}
}
