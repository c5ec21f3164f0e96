/*
 * Decides which interstitial ad to show from a match counter stored in PlayerPrefs, then
 * increments and saves that counter on every call.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public static void ShowAds(string placement)
	{
		int totalMatches = PlayerPrefs.GetInt("totalMatches", 0);

		Debug.Log ("totalMatches: " + totalMatches);
		// Counter values 0 and 1 show nothing. From then on every multiple of 3 tries Vungle
		// first: at 3 Vungle plays if available, while at 4 AdMob and PlayHaven are requested.
		if (totalMatches > 1)
		{
			if (totalMatches % 3 == 0 && Vungle.isAdvertAvailable())
			{
				Vungle.displayAdvert(false);
			}
			else
			{
				Debug.Log ("PlayHaven/AdMob");
				AdMob.requestInterstital(Constants.ADMOB_AD_UNIT_ANDROID, Constants.ADMOB_AD_UNIT_IOS);
				PlayHavenPlugin.instance.Request (placement);
			}
		}

		totalMatches++;
		PlayerPrefs.SetInt ("totalMatches", totalMatches);
		PlayerPrefs.Save();
	}
}
