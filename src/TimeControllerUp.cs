using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts level time up once per second, carrying into minutes.
/// </summary>
public class TimeControllerUp : MonoBehaviour {
	public Text timerText;
	public float secondsRemaining;
	public float minuites;
	private bool isMinuite;
	// Use this for initialization
	void Start () {
		InvokeRepeating ("secondsTimeRemaining", 1, 1);

	}
	
	// Update is called once per frame
	void Update () {
		// A minute is carried when seconds reach 60, so the display runs 0 : 59, then 1 : 0.
		if (secondsRemaining == 60 && !isMinuite) {
			isMinuite = true;
			secondsRemaining = 0;
			minuites = minuites+ 1;
			isMinuite = false;
		}
		timerText.text = minuites + " : " + secondsRemaining;
	}
	void secondsTimeRemaining(){
		secondsRemaining = secondsRemaining + 1;
	}
}
