/*
 * Shows Appodeal ads unless a saved "noads" flag is 1. Awake loads that flag from PlayerPrefs and
 * caches a Chartboost interstitial, and Start initializes Appodeal. Each show method returns early
 * when the flag is 1. DisableAds stores the flag so it survives restarts.
 */
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using ChartboostSDK;
using UnityEngine;

public class AppodealADS : MonoBehaviour, IRewardedVideoAdListener
{
	/// <summary>
	/// Static, so it is shared by all instances; only interstitial and non-skippable shows add to
	/// it.
	/// </summary>
	public static  int countShows;
	private         int _flag;

	void Awake()
	{
		// GetInt returns 0 when the key is absent, so ads show on a first run.
		Flag = PlayerPrefs.GetInt("noads");
		Debug.Log("get from prefs"+Flag);
		Chartboost.cacheInterstitial(CBLocation.HomeScreen);
		Chartboost.isInitialized();
	}

	public int Flag
	{
		get { return _flag; }

		set { _flag = value; }
	}

	void Start()
	{
		string appKey = "APPODEAL_APP_KEY";
		Appodeal.disableLocationPermissionCheck();
		Appodeal.initialize (appKey,135);
	}

	public void DisableAds()
	{
		Flag = 1;
		PlayerPrefs.SetInt("noads",Flag);
	}

	public void showInterstitial()
	{
		
		// Only exactly 1 blocks ads; any other stored value leaves them on.
		if (Flag == 1)
		{
			return;
		}
		Appodeal.show(Appodeal.INTERSTITIAL);
		Debug.Log("Show inter");
		countShows++;
	}

	public void showNonScipp()
	{
		if (Flag == 1)
		{
			return;
		}
		
		Appodeal.show(128);
		Debug.Log("Show nonskipp");
			
		countShows++;
	}

	public void showBanner()
	{
		if (Flag == 1)
		{
			return;
		}
		Appodeal.show(Appodeal.BANNER_BOTTOM);
		Debug.Log("Show banner");
	}

	public void onRewardedVideoLoad()
	{
		print("Video failed");
	}

	public void onRewardedVideoLoaded()
	{
	}

	public void onRewardedVideoFailedToLoad()
	{
	}

	public void onRewardedVideoShown()
	{
	}

	public void onRewardedVideoFinished(int amount, string name)
	{
	}

	public void onRewardedVideoClosed(bool finished)
	{
	}

	// Update is called once per frame
	void Update () {
		
	}
}
