// Stand-in for the Google Mobile Ads SDK entry point and its small value types (request, size, position, init status).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(Action<InitializationStatus> callback)
		{
			Debug.Log("mobile ads initialized");
			if (callback != null) callback(new InitializationStatus());
		}
	}

	public class InitializationStatus { }

	public class AdRequest
	{
		AdRequest() { }

		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize("Banner");

		readonly string m_name;
		AdSize(string name) { m_name = name; }
		public override string ToString() { return m_name; }
	}

	public enum AdPosition { Top, Bottom }
}
