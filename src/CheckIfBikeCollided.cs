/*
 * Sets up the chosen bike model and reacts to its trigger contacts. Vehicle hits end the run,
 * while coins, boosts and close overtakes add to the BikeContol totals and each briefly show a
 * floating label. WritePointsOnScreen fills the shared static label state (type, amount, position
 * and frame countdown), Update moves it and counts it down once per frame, and OnGUI draws it
 * while the countdown is above zero. A crash sets vehicleHit so that Update keeps calling playAnim
 * for the crash motion. ResumeGame, started by the q key, undoes the crash by restoring the
 * positions captured in Start.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Detects the Bike's collision and performs all neccessary actions
/// </summary>
//This script has all the collision detection for Bike and Traffic vehicles. Also renders collected resources text on screen and checks other collissions.
[System.Serializable]
public class CheckIfBikeCollided : MonoBehaviour
{

	public GUIStyle guiStyle;

	/// <summary>
	/// The label state is static so the static WritePointsOnScreen can set it; Update and OnGUI of
	/// this component read it.
	/// </summary>
	[System.NonSerialized]
	public static float TextXPos = 0.0f;
	[System.NonSerialized]
	public static float TextYPos = 0.0f;
	[System.NonSerialized]
	public static int TextCounter = 0;
	[System.NonSerialized]
	public static
	int moneyText = 0;
	[System.NonSerialized]
	public static string labelType;

	/// <summary>
	/// Amount shown in the overtake label, 50 or 25, kept boxed as object and concatenated into the
	/// label text.
	/// </summary>
	private object OvertakeMoneyText;

	/// <summary>
	/// Set on a crash; while it is true Update calls playAnim every frame, and playAnim clears it
	/// once the crash motion is near its end.
	/// </summary>
	private bool vehicleHit;
	public Transform BikeObject;
	/// <summary>
	/// Captured in Start so ResumeGame can put the bike and this object back where they began.
	/// </summary>
	private Vector3 OldPos;
	private Vector3 childOldPos;
	private Vector3 childeulerAngles;
	public GameObject GamerSetupObject;
	public Transform BikeToBeInstantiated1;
	public Transform BikeToBeInstantiated2;
	public Transform BikeToBeInstantiated3;
	public Transform BikeToBeInstantiated4;
	public Transform BikeToBeInstantiated5;
	private GameObject ShowAdObject;

	public void Start()
	{
		// May be null if no object of that name exists; the later use checks it before sending.
		ShowAdObject = GameObject.Find("ShowChartboostAd");

		guiStyle.font = Resources.Load("NFS_by_JLTV") as Font;
		guiStyle.fontSize = 25;
		// Channel values on a 0-255 scale, divided into Unity's 0-1 colour range.
		guiStyle.normal.textColor = new Color(218.0f / 255.0f, 165.0f / 255.0f, 32.0f / 255.0f);
		OldPos = BikeObject.transform.localPosition;
		childOldPos = gameObject.transform.localPosition;
		childeulerAngles = gameObject.transform.eulerAngles;

		// An unset key returns 0, which is treated as the first bike; values 1 to 5 pick the
		// matching prefab.
		int currentBikeNumber = PlayerPrefs.GetInt("currentBike");

		if (currentBikeNumber == 0)
			currentBikeNumber = 1;

		Transform currentBike = null;

		if (currentBikeNumber == 1)
			currentBike = Instantiate(BikeToBeInstantiated1, new Vector3(0f, 0f, 0f), Quaternion.identity) as Transform;

		else if (currentBikeNumber == 2)
			currentBike = Instantiate(BikeToBeInstantiated2, new Vector3(0f, 0f, 0f), Quaternion.identity) as Transform;
		else if (currentBikeNumber == 3)
			currentBike = Instantiate(BikeToBeInstantiated3, new Vector3(0f, 0f, 0f), Quaternion.identity) as Transform;
		else if (currentBikeNumber == 4)
			currentBike = Instantiate(BikeToBeInstantiated4, new Vector3(0f, 0f, 0f), Quaternion.identity) as Transform;
		else if (currentBikeNumber == 5)
			currentBike = Instantiate(BikeToBeInstantiated5, new Vector3(0f, 0f, 0f), Quaternion.identity) as Transform;

		// The copy becomes a child placed at this object's origin at twice the prefab's scale, so
		// it follows every move and tilt applied to this transform, including playAnim's.
		currentBike.transform.parent = gameObject.transform;
		currentBike.transform.localPosition = new Vector3(0f, 0f, 0f);
		currentBike.transform.localScale = 2f*currentBike.transform.localScale;
	}

	public void Update() {
		// Once per frame the label drifts 1 px right and 2 px up (GUI y grows downward) for 50
		// frames, e.g. from the screen centre to 50 px right and 100 px higher; at zero the label
		// type is cleared.
		if (TextCounter > 0) {
			TextCounter--;
			TextXPos += 1;
			TextYPos -= 2;
		} else {
			labelType = string.Empty;
		}

		if (vehicleHit)
			playAnim();

		if (Input.GetKeyDown("q")) {
			StartCoroutine(ResumeGame());
		}
	}

	public void OnTriggerExit(Collider other) {
		// OVERTAKE triggers sit on a child of a traffic vehicle, so TrafficMovement is read from
		// the parent; passing one with negative speed pays 50 and any other pays 25. Nothing is
		// paid after game over.
		if (other.transform.tag == "OVERTAKE") {
			if (!BikeContol.GetInstance().isGameOver) {

				TrafficMovement tm = other.transform.parent.GetComponent(typeof(TrafficMovement)) as TrafficMovement;
				if (tm.speed < 0) {
					BikeContol.GetInstance().money = BikeContol.GetInstance().money + 50;
					OvertakeMoneyText = 50;
				} else {
					BikeContol.GetInstance().money = BikeContol.GetInstance().money + 25;
					OvertakeMoneyText = 25;
				}

				AudioPlayer.GetInstance().CoinCollectSound();
				WritePointsOnScreen("Overtake");

			}
		}

	}

	// Gets called when the Bike hits an Object
	public void OnTriggerEnter(Collider other) {

		// A vehicle contact ends the run only while no shield is on, the run has started and it is
		// not already over.
		if (other.transform.tag == "VEHICLE") {

			if (Global.isShieldOn == false && !BikeContol.GetInstance().isGameOver && Global.GameStarted) {

				BikeContol.GetInstance().GameOverMessage = "SMASHED!!";
				BikeContol.GetInstance().isGameOver = true;

				// Bonus is 2% to 10% of money, truncated, e.g. 1000 money gives 20 to 100.
				BikeContol.GetInstance().bonus = (int)(BikeContol.GetInstance().money * Random.Range(0.02f, 0.1f));
				// Resurrection is offered only above 1000 money with fewer than two earlier
				// resurrections. Otherwise the end screen is shown, which also saves the score,
				// and the interstitial messages are sent.
				if (BikeContol.GetInstance().money > 1000 && Global.numberOfTimesResurrected < 2)
					BikeContol.GetInstance().showResurrectGUI = true;
				else {
					SetshowshowInstantGUI(true);
					GameObject.Find("ShowAdMob").SendMessage("ShowInterstitial");
					if (ShowAdObject != null)
						ShowAdObject.SendMessage("showCustomInterstitial");
				}

				AudioPlayer.GetInstance().CollisionSound();
				StartCoroutine(AudioPlayer.GetInstance().StopBackgroundMusic());

				// Setting the struck vehicle's speed to 0 stops it during the crash motion.
				TrafficMovement tm = other.transform.GetComponent(typeof(TrafficMovement)) as TrafficMovement;
				if (tm != null)
					tm.speed = 0;

				vehicleHit = true;
			}
		}

		if (other.transform.tag == "MONEY") {
			// The coin is shifted 1000 units sideways rather than destroyed, which takes it out of
			// reach; each coin pays 10.
			Vector3 temp = other.transform.localPosition;
			temp.x += 1000;
			other.transform.localPosition = temp;
			
				BikeContol.GetInstance().money = BikeContol.GetInstance().money + 10;
				AudioPlayer.GetInstance().CoinCollectSound();
				WritePointsOnScreen("Money");

		}

		if (other.transform.tag == "BOOST") {
			// The pickup is reused: it moves 3000 to 5999 units further along z and onto x 5-18 or
			// 31-44 with equal odds, since integer Random.Range excludes the maximum. Each pickup
			// adds 500 boost fuel.
			Vector3 temp = other.transform.localPosition;
			temp.z += Random.Range(3000, 6000);
			other.transform.localPosition = temp;
			if (Random.value > .5f) {
				Vector3 temp2 = other.transform.localPosition;
				temp2.x = Random.Range(5, 19);
				other.transform.localPosition = temp2;
			} else {
				Vector3 temp2 = other.transform.localPosition;
				temp2.x = Random.Range(31, 45);
				other.transform.localPosition = temp2;
			}



			BikeContol.GetInstance().BoostFuel =  BikeContol.GetInstance().BoostFuel + 500;
			AudioPlayer.GetInstance().CoinCollectSound();
			WritePointsOnScreen("Nitrous");
			
		}

	}

	/// <summary>
	/// Render text on screen - Writes Resource Collected like Fuel, Money
	/// </summary>
	/// <param name="text"></param>
	public static  void WritePointsOnScreen(object text)
	{
		// Coins collected while the last label still has more than 10 of its 50 frames left add
		// up, e.g. two coins within 40 frames show +20; any other call resets the amount to 10.
		// The Money type set here is then replaced for each of the other recognised texts.
		if (TextCounter > 10 && Equals(text, "Money")) {
			moneyText += 10;
			labelType = "Money";
		} else {
			moneyText = 10;
			labelType = "Money";
		}

		if (Equals(text, "FUEL")) {
			labelType = "ReFueled";
		} else if (Equals(text, "Nitrous")) {
			labelType = "Nitrous";
		}
		if (Equals(text, "SHIELD")) {
			labelType = "SHIELD";
		}

		if (Equals(text, "Overtake")) {
			labelType = "Overtake";
		}

		// Each call restarts the label at the screen centre for 50 frames; after game over the
		// countdown is zeroed so nothing is drawn.
		TextCounter = 50;
		TextXPos = 0.5f * Screen.width;
		TextYPos = 0.5f * Screen.height;
		if (BikeContol.GetInstance().isGameOver)
			TextCounter = 0;
	}

	public void OnGUI() {
		// Money shows the summed amount, the fuel, nitrous and shield types show their own name,
		// and overtake shows the reward on a second line; any other type draws nothing.
		if (TextCounter > 0) {
			if (labelType == "Money")
				GUI.Label(new Rect(TextXPos, TextYPos, 0.2f * Screen.width, 0.5f * Screen.height), "+" + moneyText, guiStyle);
			if (labelType == "ReFueled" || labelType == "Nitrous" || labelType == "SHIELD")
				GUI.Label(new Rect(TextXPos, TextYPos, 0.2f * Screen.width, 0.5f * Screen.height), labelType, guiStyle);
			if (labelType == "Overtake")
				GUI.Label(new Rect(TextXPos, TextYPos, 0.2f * Screen.width, 0.5f * Screen.height), "Narrow Escape \n   +" + OvertakeMoneyText, guiStyle);
		}
	}


	/// <summary>
	/// Each call aims at local z 140 and, while more than 10 units short, 3 units toward positive x
	/// if BikeObject sits at negative x or toward negative x otherwise. It then covers 5% of the
	/// gap (PingPong(0.05, 1) is 0.05) under a fixed tilt. Once within 10 units it clears
	/// vehicleHit.
	/// </summary>
	public void playAnim() {
		Vector3 temp = transform.localPosition;
		temp.z = 140;
		if (transform.localPosition.z < temp.z - 10) {

			if (BikeObject.transform.localPosition.x < 0)
				temp.x = transform.localPosition.x + 3;
			else
				temp.x = transform.localPosition.x - 3;

		} else
			vehicleHit = false;

		transform.eulerAngles = new Vector3(0, 50, 80);
		transform.localPosition = Vector3.Lerp(transform.localPosition, temp, Mathf.PingPong(0.05f, 1.0f));
	}

	public IEnumerator ResumeGame()
	{
		// The counter is raised first, so the charge below uses the new count: with 2000 money the
		// first resume leaves 1500, and a second one subtracts 1000. At 500 or less, money drops
		// to 0.
		Global.numberOfTimesResurrected++;
		vehicleHit = false;
		StartCoroutine(UpdateShield.GetInstance().ActivateShield());
		BikeObject.transform.localPosition = OldPos;
		transform.localPosition = childOldPos;
		transform.eulerAngles = childeulerAngles;
		BikeContol.GetInstance().isGameOver = false;
		BikeContol.GetInstance().showResurrectGUI = false;
		AudioPlayer.GetInstance().StartBackgroundMusic();
		// Lets the rigidbody on GamerSetupObject respond to physics again.
		GamerSetupObject.transform.GetComponent<Rigidbody>().isKinematic = false;

		if (BikeContol.GetInstance().money > 500)
			BikeContol.GetInstance().money = (int)(BikeContol.GetInstance().money - 500 * Global.numberOfTimesResurrected);
		else
			BikeContol.GetInstance().money = 0;

		// The shield runs 3 s, then warns, then turns off a second later; these waits follow
		// Time.timeScale.
		yield return new WaitForSeconds(3);
		UpdateShield.GetInstance().showWarning();
		yield return new WaitForSeconds(1);
		UpdateShield.GetInstance().DisableShield();
	}

	public void SetshowResurrectGUI(object val)
	{

		// val must be a boxed bool; any other value throws InvalidCastException at the cast.
		BikeContol.GetInstance().showResurrectGUI = (bool)val;
		
	}

	public void SetshowshowInstantGUI(object val)
	{
		// Showing the end screen also saves the score.
		if ((bool)val)
			Global.SaveScore();

		BikeContol.GetInstance().showInstantGUI = (bool)val;
		
	}


}
