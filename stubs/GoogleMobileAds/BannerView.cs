// Stand-in for the Google Mobile Ads banner: a loaded request makes it ready; Show prints it; Destroy ends it.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		readonly string m_adUnitId;
		readonly AdSize m_size;
		readonly AdPosition m_position;
		bool m_loaded;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			m_adUnitId = adUnitId; m_size = size; m_position = position;
		}

		public void LoadAd(AdRequest request) { m_loaded = request != null; }

		public void Show()
		{
			if (m_loaded) Debug.Log("banner shown: " + m_adUnitId + " " + m_size + " at " + m_position);
		}

		public void Destroy()
		{
			m_loaded = false;
			Debug.Log("banner destroyed");
		}
	}
}
