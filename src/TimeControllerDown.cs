using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts a level's time down once per second and sets the level-failed flag when it reaches 0:0.
/// </summary>
public class TimeControllerDown : MonoBehaviour {
	public Text timerText;
	public float secondsRemaining;
	public float minuites;
	public bool isLvlfld = false;
	public bool isInokeRepeating = true;
	// Use this for initialization
	void Start () {
		InvokeRepeating ("secondsTimeRemaining", 1, 1);

	}
	
	// Update is called once per frame
	void Update () {
		isInokeRepeating = false;
		// Below 0 the second counter rolls over to 59 and takes one minute away, so each minute
		// shows :0 for its full second.
		if (secondsRemaining < 0 && minuites != 0) {
			minuites--;
			secondsRemaining = 59;

		}
		// isLvlfld makes sure the failure is raised only once.
		if (minuites == 0 && secondsRemaining == 0 && !isLvlfld) {
			Debug.Log ("time end");
			GamePlayValues.isLevelFailed = true;
			timerText.gameObject.SetActive(false);
			isLvlfld = true;
		}
		timerText.text = minuites + " : " + secondsRemaining;
	}
	void secondsTimeRemaining(){
		secondsRemaining = secondsRemaining - 1;
	}
}
