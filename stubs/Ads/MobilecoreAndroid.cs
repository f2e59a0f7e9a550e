// Stand-in for the Mobilecore ad plug-in: logs what it is asked and shows no ad.
using UnityEngine;

namespace UnityAndroid
{
	public class MobilecoreAndroid
	{
		public MobilecoreAndroid(string devHash, int logLevel, GameObject listener, string[] adUnits)
		{
			Debug.Log("Mobilecore: init " + devHash + " " + logLevel + " " + string.Join(",", adUnits));
		}

		public void ShowInterstitial()
		{
			Debug.Log("Mobilecore: ShowInterstitial");
		}
	}
}
