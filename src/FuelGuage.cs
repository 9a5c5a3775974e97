/*
 * Draws a 300 px dial in the bottom-right corner, with a needle turned by the rigidbody's speed
 * converted from m/s to km/h by the 3.6 factor.
 */
using UnityEngine;
[System.Serializable]
public class FuelGuage : MonoBehaviour {
	public float Speed = 0;
	public float maxSpeed = 150;
	public Texture2D speedOMeterDial;
	public Texture2D speedOMeterPointer;
	public int minAnglePointer = -90;
	public int maxAnglePointer = 180;
	
	public void Update() {
		Speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
	}
	
	public void OnGUI() {
		GUI.DrawTexture(new Rect(Screen.width-300, Screen.height-300, 300, 300), speedOMeterDial);
		// E.g. Speed 75 of 150 gives t 0.5 and 45°; Lerp clamps t, so higher speeds stay at 180°.
		// The needle is drawn after the GUI is rotated about the dial centre.
		float t = Speed / maxSpeed;
		float rotateAngle;
		if(Speed>=0)
			rotateAngle = Mathf.Lerp(minAnglePointer, maxAnglePointer, t);
		else
			rotateAngle = Mathf.Lerp(minAnglePointer, maxAnglePointer, -t);
		GUIUtility.RotateAroundPivot(rotateAngle, new Vector2(Screen.width-150, Screen.height-150));
		GUI.DrawTexture(new Rect(Screen.width-300, Screen.height-300, 300, 300), speedOMeterPointer);
	}
}
