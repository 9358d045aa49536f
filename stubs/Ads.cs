// Stand-in for the game's ad-network wrappers (Heyzap, AdMob, Chartboost, Unity Ads), whose plug-ins
// are not on this machine: each call prints one line naming itself and shows no ad.
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class AdsManager {
	static bool admobLoaded;

	static void Print([CallerMemberName] string name = null) {
		Debug.Log("AdsManager." + name);
	}

	public static void loadNetworks() { Print(); }
	public static void showHeyzapIntrestitial() { Print(); }
	public static void loadHeyzapIntrestitial() { Print(); }
	public static void loadChartboostIntrestitial() { Print(); }
	public static void showChartboostIntrestitial() { Print(); }

	public static void loadAdmobIntrestitial() {
		Print();
		admobLoaded = true;
	}

	public static void showAdmobIntrestitial() {
		Print();
		admobLoaded = false;
	}

	/// <summary>
	/// True only after a load not yet followed by a show.
	/// </summary>
	public static bool isAdmobInterstitialLoaded() {
		Print();
		return admobLoaded;
	}
}

public static class AdNetwork_Unity {
	public static IEnumerator ShowUnityVideo() {
		Debug.Log("AdNetwork_Unity.ShowUnityVideo");
		yield break;
	}
}
