/*
 * Holds static game state that other scripts read and write: the shield flag, traffic speeds and
 * spacing, time scale, resurrection count and started flag. One instance registers itself in
 * Awake, and Start looks up the high-score UI elements that ResetAllGlobal hides and SaveScore
 * reveals. SaveScore computes the run score, adds it to the stored money bank and updates the
 * stored high score.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Global : MonoBehaviour {

	public static bool isShieldOn = false;
	public static float AdjustmentDistance = 0.0f;
	public static float counter = 10.0f;
	public static float OnwardVehicleSpeed = 3.0f;
	public static float OppositeVehicleSpeed = -2.0f;
	public static float DistanceBetweenVehicles=300.0f;
	public static float lastPositionforTraffic = 100.0f;

	public static float InitialTimeScale = 1.1f;
	public static float numberOfTimesResurrected = 0;

	private static GameObject GooglePlayLogin;

	public static bool GameStarted = false;

	public GameObject newHighScoreIcon;
	private static InstantGuiElement newHighScoreIcon_Script;

	public GameObject HighScore;
	private static InstantGuiElement HighScore_Script;
	public void Start()
	{
		Debug.Log("start starteddddd");
		// The game runs at 1.1x speed; the pause toggle in MoveCamera resumes to this same value.
		Time.timeScale = InitialTimeScale;
		counter = 0;
		GooglePlayLogin = GameObject.Find ("GooglePlayLogin");
		newHighScoreIcon_Script = (InstantGuiElement)newHighScoreIcon.GetComponent (typeof(InstantGuiElement));
		HighScore_Script = (InstantGuiInputText)HighScore.GetComponent (typeof(InstantGuiInputText));
	}

	public static Global playerInstance;
	public static Global GetInstance()
	{	return playerInstance;
	}
	
	public void Awake()
	{
		// A second instance destroys its whole GameObject, keeping the first as playerInstance.
		if (playerInstance != null && playerInstance != this) { Destroy(this.gameObject);}
			else  playerInstance = this;

	}

	public void ResetAllGlobal()
	{
		numberOfTimesResurrected = 0;
		GameStarted = false;
		counter= 10;
		OnwardVehicleSpeed = 3;
		OppositeVehicleSpeed = -2;
		AdjustmentDistance = 0;
		lastPositionforTraffic = 0;
		DistanceBetweenVehicles = 300;

		if(newHighScoreIcon_Script != null)
		{
			Debug.Log("eeeeeeeeeeeeeeeee");
			newHighScoreIcon_Script.style.main.enabled = false;
		}
		if(HighScore_Script != null)
		{
			Debug.Log("essssssssss");
			HighScore_Script.style.main.enabled = false;
		}
	}

	public void  resetTrafficPos()
	{
	}

	public static void SaveScore()
	{
		int currentMoney = PlayerPrefs.GetInt("Money");
		int highScore = PlayerPrefs.GetInt("HighScore");
		// distance/10 is integer division, e.g. bonus 50, distance 1234 and money 800 give 50 +
		// 123 + 800 = 973.
		int currentScore = BikeContol.GetInstance().bonus + BikeContol.GetInstance().distance/10 + BikeContol.GetInstance().money;
		Debug.Log("high" + highScore + "  current" + currentScore);
		Debug.Log("save score called scoreis " + currentScore);
		PlayerPrefs.SetInt("CurrentScore", currentScore);
		// The whole score is added to the persistent money bank on every save, whether or not it
		// beats the high score.
		PlayerPrefs.SetInt("Money", currentScore + currentMoney);
		if(currentScore>highScore)
		{
			Debug.Log("updating score to google play");
			PlayerPrefs.SetInt("HighScore", currentScore);
			GooglePlayLogin = GameObject.Find ("GooglePlayLogin");
			if(GooglePlayLogin!=null)
				GooglePlayLogin.SendMessage("MyCustomPostScore");

			newHighScoreIcon_Script.style.main.enabled = true;
		}
	}
}
