// Stand-in for the Google Mobile Ads interstitial: a loaded request makes it ready; Show prints it; Destroy ends it.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		readonly string m_adUnitId;
		bool m_loaded;

		public InterstitialAd(string adUnitId) { m_adUnitId = adUnitId; }

		public void LoadAd(AdRequest request) { m_loaded = request != null; }
		public bool IsLoaded() { return m_loaded; }

		public void Show()
		{
			if (m_loaded) Debug.Log("interstitial shown: " + m_adUnitId);
		}

		public void Destroy() { m_loaded = false; }
	}
}
