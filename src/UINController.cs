/*
 * Runs the in-level HUD and its result panels. Start reads level progress and score from
 * PlayerPrefs. Update watches the static GamePlayValues flags and, the first time one is set,
 * freezes time with Time.timeScale 0, hides the HUD canvas and shows the pause, complete or fail
 * panel. isMessageShown latches that so the panel opens once; the buttons that leave a panel clear
 * it and reset the flags. Completing a level saves the next level number and raises
 * unlockedLevels, which the level-select screen reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINController : MonoBehaviour {

	public GameObject timeController;
	public GameObject timerText;
	public GameObject RaceBtn;
	public GameObject BrakeBtn;
	public GameObject StatementPanel;
	public GameObject Steering;
	public Sprite[] musicImages;
	public GameObject gamePaused;
	public GameObject levelCompleted;
	public GameObject levelFailed;
	public GameObject gamePlay;
	public Canvas canvas;
	public UnityEngine.UI.Text scoreText;
	public UnityEngine.UI.Text pausedScoreText;
	public UnityEngine.UI.Text failedScoreText;
	public UnityEngine.UI.Text completedScoreText;
	private int scoreValue;
	private int unLockedLevels;
	private int levelNo;
	/// <summary>
	/// Set when a panel opens; blocks Update from opening another until a button clears it.
	/// </summary>
	private bool isMessageShown = false;
	public VehicleCamera vc;
	public GameObject soundImg;
    /// <summary>
    /// Camera preset index, 1 to 5, advanced by OnCameraClick.
    /// </summary>
    int timesClick = 1;
    // Use this for initialization
    void Start () {
        Time.timeScale = 1;

		unLockedLevels = PlayerPrefs.GetInt ("unlockedLevels");
		levelNo = PlayerPrefs.GetInt ("levelNumber");
		scoreValue = PlayerPrefs.GetInt ("GameScore");
		scoreText.text = scoreValue.ToString ();
		AdsManager.loadChartboostIntrestitial ();
		AdsManager.showAdmobIntrestitial ();
		AdsManager.loadAdmobIntrestitial ();
	}
	
	// Update is called once per frame
	void Update () {
		// Keeps the sound icon in step with MusicValue, including after OnSoundClick here, which
		// leaves the icon alone.
		if (PlayerPrefs.GetInt ("MusicValue") == 1) {
			
			soundImg.gameObject.SetActive(false);
		} else if(PlayerPrefs.GetInt ("MusicValue") == 0) {
			soundImg.gameObject.SetActive(true);
		}
		// Checked in the order pause, completed, failed, so only one panel opens.
		if (GamePlayValues.isGamePaused && !isMessageShown) {
			isMessageShown = true;
			Time.timeScale = 0;
			scoreValue = PlayerPrefs.GetInt ("GameScore");
			pausedScoreText.text = scoreValue.ToString ();
			gamePlay.SetActive(false);
			canvas.enabled = false;
			gamePaused.SetActive(true);
			} else if (GamePlayValues.islevelCompleted && !isMessageShown ) {
			AdsManager.showChartboostIntrestitial();
			canvas.enabled = false;
			isMessageShown = true;
			Time.timeScale = 0;
			
			scoreValue = PlayerPrefs.GetInt ("GameScore");
			// Example: finishing level 2 with 2 unlocked stores levelNumber 3 and unlockedLevels
			// 3; replaying level 1 with 3 unlocked stores 2 and leaves 3.
			PlayerPrefs.SetInt ("levelNumber", levelNo+1);
			if(levelNo + 1 > unLockedLevels){
				PlayerPrefs.SetInt("unlockedLevels",levelNo +1);
			}
			
			completedScoreText.text = scoreValue.ToString ();
			levelCompleted.SetActive(true);
			Debug.Log ("     ======"+PlayerPrefs.GetInt ("GameScore"));
		} else if(GamePlayValues.isLevelFailed && !isMessageShown){
			AdsManager.showChartboostIntrestitial();
			isMessageShown = true;
			Time.timeScale = 0;
			scoreValue = PlayerPrefs.GetInt ("GameScore");
			failedScoreText.text = scoreValue.ToString ();
			levelFailed.SetActive(true);
			canvas.enabled = false;
		}
		
	}
	#region btn onclicks
	public void OnMenuClick(){
		AdsManager.loadHeyzapIntrestitial ();
		isMessageShown = false;
		GamePlayValues.isGamePaused = false;
		gamePaused.SetActive(false);
		levelFailed.SetActive(false);
		levelCompleted.SetActive(false);
		// timeScale stays 0 here; the main menu's Start sets it back to 1.
		Application.LoadLevel ("UIMainMenu");
	}
	public void OnRestartClick(){
    
        // Same 500 default as the main menu when the score reads 0.
        if(PlayerPrefs.GetInt("GameScore") == 0){
			PlayerPrefs.SetInt("GameScore",500);
			
		}
		isMessageShown = false;
		Time.timeScale = 1;
		gamePaused.SetActive(false);
		levelFailed.SetActive(false);
		levelCompleted.SetActive(false);
		gamePlay.SetActive(true);
		canvas.enabled = true;
		
		
		GamePlayValues.isLevelFailed = false;
		GamePlayValues.islevelCompleted = false;
		GamePlayValues.isGamePaused = false;
		canvas.enabled = true;
		// Reloads the current scene; flags and timeScale are reset first because both outlive the
		// load.
		Application.LoadLevel (Application.loadedLevel);
	}
	public void OnResumeClick(){
		isMessageShown = false;
		Time.timeScale = 1;
		GamePlayValues.isGamePaused = false;
		gamePaused.SetActive(false);
		gamePlay.SetActive(true);
		canvas.enabled = true;
	}
	public void OnButtonControlClick(){
		GamePlayValues.isButtonsConrtol = true;
		GamePlayValues.isSteeringConrtol = false;
		GamePlayValues.isAccelerometerConrtol = false;
	}
	public void OnSteeringControlClick(){
		GamePlayValues.isButtonsConrtol = false;
		GamePlayValues.isSteeringConrtol = true;
		GamePlayValues.isAccelerometerConrtol = false;
	}
	public void OnAccelerometerControlClick(){
		GamePlayValues.isButtonsConrtol = false;
		GamePlayValues.isSteeringConrtol = false;
		GamePlayValues.isAccelerometerConrtol = true;
	}
	public void OnMusicOnClick(){
	}
	
	public void OnMoreGamesClick(){
		Application.OpenURL ("market://search?q=pub:AldaRen");
	}
	public void OnNextClick(){
		
		canvas.enabled = true;
		isMessageShown = false;
		GamePlayValues.isGamePaused = false;
		GamePlayValues.islevelCompleted = false;
		GamePlayValues.isLevelFailed = false;
		Time.timeScale = 1;
        Debug.Log("next = timescale 1");
		gamePaused.SetActive(false);
		levelFailed.SetActive(false);
		levelCompleted.SetActive(false);
		gamePlay.SetActive(true);
		canvas.enabled = true;
		// Uses the levelNumber saved on completion, so Next goes to the level after the one just
		// finished.
		levelNo = PlayerPrefs.GetInt ("levelNumber");
		Debug.Log (levelNo + " ===== ");
		// Example: after finishing level 5, levelNumber is 6 and is rewritten to 3, so scene
		// Level3 loads.
		if (levelNo == 6) {
			PlayerPrefs.SetInt("levelNumber",3);
			levelNo = PlayerPrefs.GetInt("levelNumber");
		}
        Application.LoadLevel ("Level"+levelNo);
	}
	public void OnPauseClick(){
		AdsManager.showAdmobIntrestitial ();
		// Only raises the flag; Update then opens the pause panel and freezes time.
		GamePlayValues.isGamePaused = true;
	}
	public void OnCameraClick(){
		// Each press applies the next preset: the first changes only the angle, and the fifth
		// restores the 6.5 distance setup and wraps back to 1.
		if (timesClick == 1) {
			vc.Angle = 52.01f;
            timesClick++;
		}
		else if (timesClick == 2) {
			vc.distance = 7.2f;
			vc.height = 1.65f;
			vc.Angle = 16.43f;
			vc.yRotation = 180;
            timesClick++;
		}
		else if(timesClick == 3){
			vc.distance = 5.58f;
			vc.height = 0.54f;
			vc.Angle = 12.78f;
			vc.yRotation = 90;
            timesClick++;
		}
		else if(timesClick == 4){
			vc.distance = 5.58f;
			vc.height = 0.54f;
			vc.Angle = 12.78f;
			vc.yRotation = -90;
            timesClick++;
		}
		else if(timesClick == 5){
			vc.distance = 6.5f;
			vc.height = 1.14f;
			vc.Angle = 17.3f;
			vc.yRotation = 0;
            timesClick=1;
		}
		
	}
	public void  OnSoundClick(){
		Debug.Log ("Sound btn dwn");
		// The icon is left for Update to sync.
		if (PlayerPrefs.GetInt ("MusicValue") == 1) {
            Debug.Log ("ON");
			PlayerPrefs.SetInt ("MusicValue", 0);
			AudioListener.pause = false;

        }
		else if(PlayerPrefs.GetInt ("MusicValue") == 0){
            Debug.Log("OFF");
            Debug.Log("Music value == 0, then 1");
			PlayerPrefs.SetInt ("MusicValue", 1);
			AudioListener.pause = true;

        }
	}
	#endregion
	public void PanelCrossDown(){
		// Closing the statement panel activates the timer, the race and brake buttons and the
		// steering, so those become active only at this point.
		StatementPanel.gameObject.SetActive (false);
		timerText.gameObject.SetActive (true);
		timeController.gameObject.SetActive (true);
		RaceBtn.gameObject.SetActive (true);
		BrakeBtn.gameObject.SetActive (true);
		Steering.gameObject.SetActive (true);

    }
}
