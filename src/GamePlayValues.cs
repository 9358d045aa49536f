/*
 * Static flags shared across scenes for the control scheme, pause, level result and music.
 */
using UnityEngine;

public class GamePlayValues : MonoBehaviour {
	public static bool isButtonsConrtol ;
	public static bool isAccelerometerConrtol;
	public static bool isSteeringConrtol = true;
	public static bool isGamePaused;
	public static bool islevelCompleted;
	public static bool isLevelFailed;
	public static bool isMusicOn = true;
}
