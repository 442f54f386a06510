// Stand-in for the Google Mobile Ads SDK entry point and its small value types (request, size, position, init status).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static bool initialized { get; private set; }

		public static void Initialize(Action<InitializationStatus> callback)
		{
			initialized = true;
			Debug.Log("mobile ads initialized");
			if (callback != null) callback(new InitializationStatus());
		}
	}

	public class InitializationStatus
	{
		public bool ready { get { return true; } }
	}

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
		public static readonly AdSize Banner = new AdSize("Banner", 320, 50);

		public AdSize(string name, int width, int height) { Name = name; Width = width; Height = height; }
		public string Name { get; private set; }
		public int Width { get; private set; }
		public int Height { get; private set; }
		public override string ToString() { return Name; }
	}

	public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }
}
