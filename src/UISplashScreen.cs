using UnityEngine;
using System.Collections;

public class UISplashScreen : MonoBehaviour {
	// Use this for initialization
	void Awake(){
		// Ad networks load in Awake so they start before any Start method runs.
		AdsManager.loadNetworks ();
	}
	void Start () {
		// Shows the splash for 3 seconds before opening the main menu.
		StartCoroutine (NextScene(3));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	IEnumerator NextScene(float waitTime){
		yield return new WaitForSeconds (waitTime);
		Application.LoadLevel("UIMainMenu");
	}
}
