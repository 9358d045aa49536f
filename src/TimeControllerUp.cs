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
		// A minute is carried when seconds reach 59, so the display shows 0 instead of 59.
		if (secondsRemaining == 59 && !isMinuite) {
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
