// Stand-in for the Google Mobile Ads interstitial: a loaded request makes it ready; Show prints it; Destroy ends it.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		bool m_loaded;

		public InterstitialAd(string adUnitId) { AdUnitId = adUnitId; }

		public string AdUnitId { get; private set; }
		public bool IsShown { get; private set; }
		public bool IsDestroyed { get; private set; }

		public void LoadAd(AdRequest request)
		{
			if (!IsDestroyed && request != null) m_loaded = true;
		}

		public bool IsLoaded() { return m_loaded; }

		public void Show()
		{
			if (!m_loaded) return;
			IsShown = true;
			Debug.Log("interstitial shown: " + AdUnitId);
		}

		public void Destroy()
		{
			IsDestroyed = true; m_loaded = false;
		}
	}
}
