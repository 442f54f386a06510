// Stand-in for the Google Mobile Ads banner: a loaded request makes it ready; Show prints it; Destroy ends it.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			AdUnitId = adUnitId; Size = size; Position = position;
		}

		public string AdUnitId { get; private set; }
		public AdSize Size { get; private set; }
		public AdPosition Position { get; private set; }
		public bool IsLoaded { get; private set; }
		public bool IsShown { get; private set; }
		public bool IsDestroyed { get; private set; }

		public void LoadAd(AdRequest request)
		{
			if (!IsDestroyed && request != null) IsLoaded = true;
		}

		public void Show()
		{
			if (!IsLoaded || IsDestroyed) return;
			IsShown = true;
			Debug.Log("banner shown: " + AdUnitId + " " + Size + " at " + Position);
		}

		public void Destroy()
		{
			if (IsDestroyed) return;
			IsDestroyed = true; IsLoaded = false; IsShown = false;
			Debug.Log("banner destroyed");
		}
	}
}
