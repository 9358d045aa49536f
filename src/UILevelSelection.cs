/*
 * Runs the level-select screen. Start makes sure at least one level is recorded as unlocked in
 * PlayerPrefs and hides the Lock child on the matching buttons. OnLevelClick moves the Selected
 * marker and, for an unlocked level, stores its number as levelNumber; OnNextClick then clears the
 * shared GamePlayValues flags and loads the scene named Level plus that number. Level numbers are
 * 1-based, and button n is child n-1 of levelsSelection.
 */
using UnityEngine;

public class UILevelSelection : MonoBehaviour {
	public GameObject levelsSelection;
	public int totalLevels = 0;
	public bool isLevelClicked = false;
	public GameObject loadingScreen;
	private int unLockedLevels;
	private int levelNo;
	/// <summary>
	/// -1 means no level has been selected yet.
	/// </summary>
	private int oldLevel = -1;
	// Use this for initialization
	void Start () {
        Time.timeScale = 1;
	 	StartCoroutine(AdNetwork_Unity.ShowUnityVideo ());
		unLockedLevels = PlayerPrefs.GetInt ("unlockedLevels");
		// A missing key reads as 0, so a first run records level 1 as unlocked.
		if (unLockedLevels == 0) {
			PlayerPrefs.SetInt("unlockedLevels", 1);
			}
		unLockedLevels = PlayerPrefs.GetInt ("unlockedLevels");
		// Starts at child 1, so the first button is never touched; with 3 unlocked, children 1 and
		// 2, levels 2 and 3, lose their Lock.
		for(int i =1;i< unLockedLevels;i++){
			levelsSelection.transform.GetChild (i).FindChild ("Lock").gameObject.SetActive (false);
		}
		if (!AdsManager.isAdmobInterstitialLoaded ()) {
			AdsManager.loadAdmobIntrestitial();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnLevelClick(int levelNo){
		levelsSelection.transform.GetChild(levelNo -1).FindChild("Selected").gameObject.SetActive(true);
		// Example: clicking 2 then 4 lights child 1, then lights child 3 and clears child 1;
		// clicking the same level again changes nothing.
		if(oldLevel == -1 || oldLevel != levelNo){
			if(oldLevel > -1){
					levelsSelection.transform.GetChild(oldLevel -1).FindChild("Selected").gameObject.SetActive(false);
			}
			
			oldLevel = levelNo;
		}
		// Locked levels still get highlighted but are not stored, so Next does nothing for them.
		if(levelNo <= unLockedLevels )
		{
			isLevelClicked = true;
			PlayerPrefs.SetInt("levelNumber",levelNo);
		}
	}
	public void OnNextClick(){
      
        loadingScreen.gameObject.SetActive (false);
		if (isLevelClicked) {
			// Static flags survive scene loads, so the last level's result is cleared before the
			// next one starts.
			GamePlayValues.isGamePaused = false;
			
			GamePlayValues.islevelCompleted = false;
			GamePlayValues.isLevelFailed = false;
			isLevelClicked = false;
			loadingScreen.SetActive(true);
            levelNo = PlayerPrefs.GetInt ("levelNumber");
			Application.LoadLevel ("Level"+levelNo);
			Debug.Log("levelNo = " + levelNo);
		}
	}
	public void OnBackClick(){
        Application.LoadLevel ("UIMainMenu");
    }
	public void OnImageClicked(int iconNo){
		// Icon numbers 1 to 5 each open a store page; any other number does nothing.
		if (iconNo == 1) {
			Application.OpenURL("market://details?id=com.telvirix.city.horse.carriage.transport.Driver.sim");
		}
		else if(iconNo == 2){

			Application.OpenURL("market://details?id=com.telvirix.city.police.horse.vs.bank.robbers");

		}
		else if(iconNo == 3){
            Application.OpenURL("market://details?id=com.telvirix.angry.bull.city.attack.simulator3d");
        }
		else if(iconNo == 4){
            Application.OpenURL("market://details?id=com.telvirix.city.helicopter.ambulance.sim3d");
        }
		else if(iconNo == 5){
            Application.OpenURL("market://details?id=com.telvirix.virtual.horse.racing.champion");
        }
    }
}
