/*
 * Drives the main menu. Start gives GameScore 500 when it reads 0, applies the saved MusicValue to
 * AudioListener.pause and restores normal time, and Update keeps the sound icon matching
 * MusicValue every frame. Escape and the exit button both show an interstitial through AdsManager
 * and the exit panel in place of the game panel; Yes quits and No goes back.
 */
using UnityEngine;

public class UIMainMenu : MonoBehaviour {
	public GameObject exitPanel;
	public GameObject gamePanel;
	public GameObject soundImg;
	// Use this for initialization
	void Start () {
		AdsManager.showHeyzapIntrestitial ();
		// Time.timeScale persists between scenes and the in-level pause sets it to 0, so the menu
		// sets it back to 1.
		Time.timeScale = 1;
		// A missing key also reads as 0, so a new player starts with 500.
		if (PlayerPrefs.GetInt ("GameScore") == 0) {
			PlayerPrefs.SetInt("GameScore",500);
		}
		Time.timeScale = 1;
		// MusicValue 1 means sound off: audio is paused, and 0 resumes it.
		if (PlayerPrefs.GetInt ("MusicValue") == 1) {
			AudioListener.pause = true;

		}
		else{
			AudioListener.pause = false;
		}

        
    }
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetKeyDown (KeyCode.Escape)) {
			AdsManager.showHeyzapIntrestitial ();
			gamePanel.SetActive (false);
			exitPanel.SetActive (true);
		}
		// Values other than 0 and 1 leave the icon as it was.
		if (PlayerPrefs.GetInt ("MusicValue") == 1) {
			
			soundImg.gameObject.SetActive(false);
		} else if(PlayerPrefs.GetInt ("MusicValue") == 0) {
			soundImg.gameObject.SetActive(true);
		}
	}
	#region btn onclcik
	public void OnPlayClick(){
        Application.LoadLevel ("UILevelSelection");
	}
	public void OnMoreGamesClick(){
		Application.OpenURL ("market://search?q=pub:AldaRen");
    }
	public void OnRemoveAdsClick(){
        // Loads the main menu scene again.
        Application.LoadLevel ("UIMainMenu");
    }
	/// <summary>
	/// Flips MusicValue between 0 and 1, and sound with it; other values are left unchanged.
	/// </summary>
	public void OnSoundClick(){
		if (PlayerPrefs.GetInt ("MusicValue") == 1) {
			PlayerPrefs.SetInt ("MusicValue", 0);
			AudioListener.pause = false;
			soundImg.gameObject.SetActive (true);
        } else if (PlayerPrefs.GetInt ("MusicValue") == 0) {
			PlayerPrefs.SetInt ("MusicValue", 1);
			AudioListener.pause = true;
			soundImg.gameObject.SetActive (false);
        }
    }
	public void OnExitClick(){
		AdsManager.showHeyzapIntrestitial ();
		gamePanel.SetActive (false);
		exitPanel.SetActive (true);
    }
	public void OnNoClick(){
		exitPanel.SetActive (false);
		gamePanel.SetActive (true);
    }
	public void OnYesClick(){
		Application.Quit ();
    }
	#endregion
}
