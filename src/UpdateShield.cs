/*
 * A pickup that, when touched by an object tagged BIKE or TAIL, jumps further down the track and
 * to a random side lane. If the object is a BIKE and no shield is active, it starts a timed
 * shield. Shield state is the shared Global.isShieldOn flag, which Update reads to pulse the size
 * of the two effect objects. ActivateShield shows the effects, waits ShieldTime minus 4 seconds,
 * shrinks the pulse as a warning, then calls DisableShield 4 seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class UpdateShield : MonoBehaviour
{
	public GameObject ShieldEffect1;
	public GameObject ShieldEffect2;
	public float ShieldTime;

	Vector3 scaleLow = new Vector3 (1f, 2f, 2f);
	public float adjustment;


	[System.NonSerialized]static public UpdateShield playerInstance;
	static public UpdateShield GetInstance() {
		return playerInstance;
	}
	public virtual void Awake ()
	{
		// A second instance destroys its own GameObject, so the static reference stays on the
		// first one to wake.
		if (playerInstance != null && playerInstance != this) {
			Destroy (gameObject);
	
		} else {
			playerInstance = this;
	
		}
	}
		

	public virtual void Start ()
	{
		ShieldEffect1.GetComponent<Animation>().Stop ();
		ShieldEffect2.GetComponent<Animation>().Stop ();
		// This overrides any inspector value, so the shield lasts 11 seconds at full size plus a 4
		// second warning.
		ShieldTime = 15;
		Global.isShieldOn = false;
		adjustment = 2.5f;
		Vector3 position = transform.localPosition;
		position.z += Random.Range (6000, 8000);
		transform.localPosition = position;
			
	}
		
	public virtual void Update ()
	{
		if (Global.isShieldOn == true) {
			// PingPong swings between 0 and 0.6, so the scale runs 2.5 to 3.1 normally and 1.2 to
			// 1.8 after showWarning.
			float scale = Mathf.PingPong (Time.time, 0.600f) + adjustment;
			ShieldEffect1.transform.localScale = new Vector3 (scale, scale, scale);
			ShieldEffect2.transform.localScale = new Vector3 (scale, scale, scale);
		}
	}
		
	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.transform.tag == "BIKE" || other.transform.tag == "TAIL") {
			Vector3 position = transform.localPosition;
			// Integer Random.Range excludes its maximum, so the pickup moves between 8000 and
			// 14999 units ahead.
			position.z += Random.Range (8000, 15000);
			transform.localPosition = position;
			// Each side is equally likely: x is 5 to 18 on one side, or 31 to 44 on the other.
			if (Random.value <= 0.5f) {
				Vector3 lanePosition = transform.localPosition;
				lanePosition.x = Random.Range (5, 19);
				transform.localPosition = lanePosition;
			} else {
				Vector3 lanePosition = transform.localPosition;
				lanePosition.x = Random.Range (31, 45);
				transform.localPosition = lanePosition;
			}
			// A TAIL contact only moves the pickup, and a BIKE contact during an active shield
			// does not restart the timer.
			if (other.transform.tag == "BIKE" && Global.isShieldOn == false) {
				StartCoroutine (ActivateShield ());
			}
			
		}}
		
	public virtual void DisableShield ()
	{
		ShieldEffect1.GetComponent<Renderer>().enabled = false;
		ShieldEffect2.GetComponent<Renderer>().enabled = false;
		ShieldEffect1.GetComponent<Animation>().Stop ();
		ShieldEffect2.GetComponent<Animation>().Stop ();
		Global.isShieldOn = false;
	
	}
		
	public virtual void showWarning ()
	{
		adjustment = 1.2f;
	}
		
	public virtual IEnumerator ActivateShield ()
	{
		adjustment = 2.5f;
		Global.isShieldOn = true;
		ShieldEffect1.GetComponent<Renderer>().enabled = true;
		ShieldEffect2.GetComponent<Renderer>().enabled = true;
		ShieldEffect1.GetComponent<Animation>().Play ();
		ShieldEffect2.GetComponent<Animation>().Play ();
		AudioPlayer.GetInstance ().CoinCollectSound ();
		CheckIfBikeCollided.WritePointsOnScreen ("SHIELD");
		yield return new WaitForSeconds (ShieldTime-4);
		showWarning ();
		yield return new WaitForSeconds(4f);
		DisableShield ();
	}
		
	public virtual void Main ()
	{
	}
}
