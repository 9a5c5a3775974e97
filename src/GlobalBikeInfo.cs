/*
 * Keeps one copy alive across scene loads, holds fixed speed and mileage figures for bikes 1 to 5,
 * and opens the app's store listing when asked to rate it.
 */
using UnityEngine;
[System.Serializable]
public class GlobalBikeInfo : MonoBehaviour {
	
	
	private static GlobalBikeInfo instance;
	public void Start () {
	}
	
	public void Awake()
	{
		// The first instance survives scene loads; any later one destroys its own GameObject.
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(transform.gameObject);
		} else {
			Destroy(this.gameObject);
		}
	}

	public void myCustomRateMe()
	{
		Debug.Log("rate me called");
		string url="market://details?id=" + "com.example.bikerider";
		Application.OpenURL(url);
	}
	#region BIKE_INFO
	/// <summary>
	/// Faster bikes get lower mileage, from speed 150 with 3 down to 600 with 1.
	/// </summary>
	public static int bike1Speed = 150;
	public static float bike1Mileage = 3;
	
	public static int bike2Speed = 250;
	public static float bike2Mileage = 2;
	
	public static int bike3Speed = 400;
	public static float bike3Mileage = 1.8f;
	
	public static int bike4Speed = 500;
	public static float bike4Mileage = 1.5f;
	
	public static int bike5Speed = 600;
	public static float bike5Mileage = 1f;
	#endregion
}
