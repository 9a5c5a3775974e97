/*
 * Runs a frame-counted intro that shows four screens in turn, placing the current one at x 0 and
 * parking the others at x 1000. Start lays out the screens and starts background music, and Update
 * advances count each frame and swaps screens at 50, 80 and 110. At 140 it sets
 * Global.GameStarted, which lets vehicle hits end a run, and destroys GameObjectToDestroy.
 */
using UnityEngine;

[System.Serializable]
public class GameStart123 : MonoBehaviour {

	public GameObject screen1;
	public GameObject screen2;
	public GameObject screen3;
	public GameObject screen4;

	public GameObject GameObjectToDestroy;

	/// <summary>
	/// Because count is public, an inspector value changes how long screen 1 stays up; a value of
	/// 50 or more skips it.
	/// </summary>
	public int count = 20;
	private bool musicStarted = false;

	public void Start ()
	{
		// Screen 1 starts in view at x 0; the others wait off to the side at x 1000.
		Vector3 screenPos = screen1.transform.localPosition;
		screenPos.x = 0;
		screen1.transform.localPosition = screenPos;
		
		screenPos = screen2.transform.localPosition;
		screenPos.x = 1000;
		screen2.transform.localPosition = screenPos;

		screenPos = screen3.transform.localPosition;
		screenPos.x = 1000;
		screen3.transform.localPosition = screenPos;

		screenPos = screen4.transform.localPosition;
		screenPos.x = 1000;
		screen4.transform.localPosition = screenPos;

		if(!musicStarted)
			AudioPlayer.GetInstance().StartBackgroundMusic();
	}

	public void Update () 
	{
		// count starts at 20, so screen 1 shows for 30 frames; each later screen also shows for 30
		// frames.
		if(count<50)
			count++;

		else if(count >= 50 && count < 80)
		{
			count++;
			Vector3 screenPos = screen1.transform.localPosition;
			screenPos.x = 1000;
			screen1.transform.localPosition = screenPos;

			screenPos = screen2.transform.localPosition;
			screenPos.x = 0;
			screen2.transform.localPosition = screenPos;

		}
		else if(count >= 80 && count < 110)
		{
			count++;

			Vector3 screenPos = screen2.transform.localPosition;
			screenPos.x = 1000;
			screen2.transform.localPosition = screenPos;

			screenPos = screen3.transform.localPosition;
			screenPos.x = 0;
			screen3.transform.localPosition = screenPos;
		}
		else if(count >= 110 && count < 140)
		{
			count++;

			Vector3 screenPos = screen3.transform.localPosition;
			screenPos.x = 1000;
			screen3.transform.localPosition = screenPos;

			screenPos = screen4.transform.localPosition;
			screenPos.x = 0;
			screen4.transform.localPosition = screenPos;
		}
		else
		{
			// count stops rising here, so this branch repeats on every later frame while this
			// component keeps running.
			Vector3 screenPos = screen4.transform.localPosition;
			screenPos.x = 1000;
			screen4.transform.localPosition = screenPos;
			Global.GameStarted = true;
			Destroy(GameObjectToDestroy);
		}
	}

}
