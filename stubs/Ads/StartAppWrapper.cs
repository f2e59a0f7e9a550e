// Stand-in for the StartApp ad plug-in: logs what it is asked and shows no ad.
using UnityEngine;

namespace StartApp
{
	public static class StartAppWrapper
	{
		public enum BannerType { AUTOMATIC }
		public enum BannerPosition { BOTTOM }
		static bool mAdOpen;

		public static void addBanner(BannerType type, BannerPosition position)
		{
			Debug.Log("StartApp: addBanner " + type + " " + position);
		}

		public static void removeBanner(BannerPosition position)
		{
			Debug.Log("StartApp: removeBanner " + position);
		}

		public static void loadAd()
		{
			Debug.Log("StartApp: loadAd");
		}

		public static void showAd()
		{
			// Shows no ad, unlike the plug-in; it only marks one open for onBackPressed.
			Debug.Log("StartApp: showAd");
			mAdOpen = true;
		}

		public static bool onBackPressed(string gameObjectName)
		{
			Debug.Log("StartApp: onBackPressed " + gameObjectName + (mAdOpen ? ", ad closed" : ""));
			bool closed = mAdOpen;
			mAdOpen = false;
			return closed;
		}
	}
}
