/*
 * Eases the camera toward one of three viewpoint presets while the run is on, and swings it behind
 * the bike facing bikeTail after game over. Keys t, f and r cycle the presets, play a flicker and
 * force the swing. tootglePausePlay pauses by setting Time.timeScale to 0 and swaps the button
 * sprite.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class MoveCamera : MonoBehaviour {
	
	/// <summary>
	/// Holds the preset that the next updateCamera call applies; starting at 2 means Start applies
	/// the second preset and leaves 3 as next.
	/// </summary>
	int mode = 2;
	private Vector3 pos;
	public Texture2D CamTexture;
	public Transform bikeTail;
	public Button pauseButton;
	public Sprite pauseSprite;
	public Sprite playSprite;

	private GameObject ShowAdObject;

	public void Start () {

		ShowAdObject = GameObject.Find("ShowChartboostAd");

		pos = transform.localPosition;
		updateCamera();
	}
	
	// Update is called once per frame
	public void Update () 
	{
		// Each frame covers 5% of the remaining distance to pos (PingPong(0.05, 1) returns 0.05),
		// so the camera eases in rather than snapping.
		if (!BikeContol.GetInstance ().isGameOver)
			transform.localPosition = Vector3.Lerp(transform.localPosition, pos, Mathf.PingPong(0.05f, 1.0f));
		else
			RotateCamera ();
		if (Input.GetKeyDown ("t")) {
			updateCamera();
		}
		if (Input.GetKeyDown ("f")) {
			StartCoroutine(fadeCamera());
		}

		if (Input.GetKeyDown ("r")) {
			RotateCamera ();
		}
	}

	public void OnGUI() {
	}

	public void updateCamera() 
	{
		// Cycles 1 → 2 → 3 → 1, with each preset setting height, depth and field of view and
		// keeping x.
		if (mode == 1)
		{
			pos.y = -3.8f;
			pos.z = -16f;
			Camera.main.fieldOfView = 30;
			mode = 2;
		}
		else if (mode == 2)
		{
			pos.y = -8.5f;
			pos.z = -6.5f;
			Camera.main.fieldOfView = 27;
			mode = 3;
		} else if (mode == 3)
		{
			pos.y = -10f;
			pos.z = 10;
			Camera.main.fieldOfView = 25;
			mode = 1;
		}
	}

	/* 	
	 *  Flicker effect
	*/
	public IEnumerator fadeCamera()
	{
		// After setting a white background it flashes three times: it renders only layer 8 for
		// 0.05 s, then assigns the mask from NameToLayer, with 0.5 s between flashes.
		GetComponent<Camera>().backgroundColor = Color.white;
		GetComponent<Camera>().cullingMask = 1 << 8;
		yield return new WaitForSeconds(0.05f);
		GetComponent<Camera>().cullingMask = LayerMask.NameToLayer("Everything");

		yield return new WaitForSeconds(0.5f);

		GetComponent<Camera>().cullingMask = 1 << 8;
		yield return new WaitForSeconds(0.05f);
		GetComponent<Camera>().cullingMask = LayerMask.NameToLayer("Everything");

		yield return new WaitForSeconds(0.5f);

		GetComponent<Camera>().cullingMask = 1 << 8;
		yield return new WaitForSeconds(0.05f);
		GetComponent<Camera>().cullingMask = LayerMask.NameToLayer("Everything");

	}

	public  void RotateCamera()
	{
		Vector3 temp;
		temp = new Vector3 (transform.localPosition.x, 2, -30);
		// Moves 1% per call toward height 2 and depth -30, keeping x, while aiming at bikeTail.
		transform.localPosition = Vector3.Lerp (transform.localPosition, temp , Mathf.PingPong(0.01f, 1.0f));
		transform.LookAt (bikeTail);
	}

	public void playAnim()
	{}

	public void tootglePausePlay()
	{
		Debug.Log("time scale is" + Time.timeScale) ;

		// Any nonzero time scale counts as running; resuming restores Global.InitialTimeScale, not
		// 1.
		if(Time.timeScale!=0)
		{
			pauseButton.GetComponent<Image>().overrideSprite = playSprite;
			Time.timeScale = 0;
			if(ShowAdObject!=null)
				ShowAdObject.SendMessage("showCustomInterstitialFromPauseMenu");
		}
		else
		{
			Time.timeScale = Global.InitialTimeScale;
			pauseButton.GetComponent<Image>().overrideSprite = pauseSprite;
		}
	}

}
