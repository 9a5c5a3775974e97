/*
 * Drives the player's bike on each physics step. It reads keyboard, tilt and touch input to change
 * the shared integer speed, spends fuel and boost fuel, pushes the Rigidbody forward and sideways,
 * and refreshes the HUD and game-over panels. Start reads tuning values from PlayerPrefs and
 * caches the InstantGuiInputText components, and UpdateSpeed then periodically raises MaxSpeed and
 * the Global traffic settings. FixedUpdate does nothing until Global.GameStarted, and once
 * isGameOver is true it makes the body kinematic instead of steering. All sound goes through
 * AudioPlayer.GetInstance, so an AudioPlayer must already exist.
 */
using UnityEngine;
[System.Serializable]
public class BikeContol : MonoBehaviour{
 
	public float MaxSpeed;
	/// <summary>
	/// Static, so every instance shares one speed. Being an int, it changes in steps of 5 while
	/// accelerating and is truncated when braking.
	/// </summary>
	public static int speed;
 
	public float sideSpeed;
	/// <summary>
	/// Set once in Start as MaxSpeed/10, for example 10 when MaxSpeed is 100. Later raises to
	/// MaxSpeed in UpdateSpeed do not change it.
	/// </summary>
	float brakeFactor;
	float rotationAngle;
	public Rigidbody bike;
	public Transform bikeChild;
	public Transform Camera;
	public bool isGameOver;
	public float fuelPoints;
	public float fuelBurn;
	public int money;
	public int distance;
	public ParticleSystem boosterEffect,boosterEffect2;
	public string GameOverMessage;
	/// <summary>
	/// Latches so that the out-of-fuel sound and message fire once.
	/// </summary>
	bool onlyOnce;
	float BoostSpeed;
	public Texture2D BoostTexture,BoostEmptyTexture;
	public int BoostFuel;
	/// <summary>
	/// The z position at the end of the last physics step; braking and steering compare against it
	/// to tell whether the bike is moving forward.
	/// </summary>
	float prevPositionOfBike;
	bool tyreSqueaking;
	public static BikeContol playerInstance;
	public GameObject ResurrectGUI;
	public bool showResurrectGUI;
	public GameObject LowFuelText;
	public GameObject InstantGUIElement;
	public bool showInstantGUI;
	public GUIStyle guiStyle;
	public int totalMoneyEarned;
	public GameObject moneyUIObject;
	InstantGuiInputText moneyUIScript;
	public GameObject speedUIObject;
	InstantGuiInputText speedUIScript;
	public GameObject distanceUIObject;
	InstantGuiInputText distanceUIScript;
	public GameObject ResurrectGUIText;
	InstantGuiInputText ResurrectGUIScript;
	public GameObject Score_money,Score_bonus,Score_TotalScore,Score_DistanceBonus,HighScore;
	InstantGuiInputText Score_moneyScript,Score_bonusScript,Score_TotalScoreScript,Score_DistanceBonusScript,HighScoreScript;
	public int bonus,disbonus;
	public int highscoreCounter;
	public int SpeedLimit;
 
 
	public virtual void  Awake (){
		// There is no duplicate check, so the last instance to wake becomes the shared one.
		playerInstance = this;
	}
 
	public static BikeContol GetInstance (){
		return playerInstance;
	}
 
	public virtual void Start (){
 
		// GetInt returns 0 for a missing key, and a SpeedLimit of 0 stops UpdateSpeed from ever
		// raising a non-negative MaxSpeed.
		SpeedLimit = PlayerPrefs.GetInt("SpeedLimit");
 
        MaxSpeed = PlayerPrefs.GetInt("MaxSpeed");
 
		moneyUIScript = moneyUIObject.GetComponent(typeof(InstantGuiInputText)) as InstantGuiInputText;
		speedUIScript = speedUIObject.GetComponent(typeof(InstantGuiInputText)) as InstantGuiInputText;
		distanceUIScript = distanceUIObject.GetComponent(typeof(InstantGuiInputText)) as InstantGuiInputText;
 
		Score_moneyScript = Score_money.GetComponent(typeof(InstantGuiInputText)) as InstantGuiInputText;
		Score_bonusScript = Score_bonus.GetComponent(typeof(InstantGuiInputText)) as InstantGuiInputText;
		Score_DistanceBonusScript = Score_DistanceBonus.GetComponent(typeof(InstantGuiInputText)) as InstantGuiInputText;
		Score_TotalScoreScript = Score_TotalScore.GetComponent(typeof(InstantGuiInputText)) as InstantGuiInputText;
 
		ResurrectGUIScript = ResurrectGUIText.GetComponent(typeof(InstantGuiInputText)) as InstantGuiInputText;
 
		HighScoreScript =  HighScore.GetComponent(typeof(InstantGuiInputText)) as InstantGuiInputText;
		onlyOnce=false;
 
		guiStyle.font = (Font)Resources.Load("Villa");
		guiStyle.normal.textColor = new Color(218.0f/255.0f, 165.0f/255.0f, 32.0f/255.0f); //Orange color
 
		BoostFuel=0;
		BikeContol.speed = 0;
		brakeFactor = (MaxSpeed/10);
		isGameOver = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Fuel starts at 10000 and loses fuelBurn (the Mileage pref) each physics step; with
		// fuelBurn 2 it lasts 5000 steps.
		fuelPoints = 10000;
		fuelBurn = PlayerPrefs.GetFloat("Mileage");
		money = 0;
 
		// Clamps the bike's starting local z to the range -2.5 to 4.
		if (bike.transform.localPosition.z > 4)
			bike.transform.localPosition = new Vector3(bike.transform.localPosition.x, bike.transform.localPosition.y, 4);
		if(bike.transform.localPosition.z < -2.5f)
			bike.transform.localPosition = new Vector3(bike.transform.localPosition.x, bike.transform.localPosition.y, -2.5f);
 
		// The first call comes after 10 seconds, then one every 10 seconds.
		InvokeRepeating("UpdateSpeed", 10, 10);
	}
 
	public virtual void UpdateSpeed(){
		Debug.Log ("Speed Limit is "+ SpeedLimit + " mileage is" +fuelBurn + " max speed is" + MaxSpeed);
 
 
		// Example: at MaxSpeed 100 with limit 300, the 120 band adds 20 and the later line adds
		// 10, giving 130. At 195 it adds 20, sets AdjustmentDistance to 1000, adds 10 to reach
		// 225, then picks the over-200 traffic band. The raise is not clipped to SpeedLimit, so
		// MaxSpeed can end above it; later calls then skip.
		if (SpeedLimit > MaxSpeed)
		{
			if (MaxSpeed < 120)
				MaxSpeed+=20;
			else if (MaxSpeed < 150)
				MaxSpeed+=20;
			else if (MaxSpeed < 160)
				MaxSpeed+=20;
			else if (MaxSpeed < 190)
				MaxSpeed+=10;
			else if (MaxSpeed >= 190 && MaxSpeed < 210)
			{
				MaxSpeed+=20;
				Global.AdjustmentDistance = 1000;
			}
			else if (MaxSpeed < 290)
				MaxSpeed+=5;
			else if (MaxSpeed >= 290 && MaxSpeed < 310)
			{
				MaxSpeed+=20;
				Global.AdjustmentDistance = 2000; 
			}
			else if (MaxSpeed < 400)
				MaxSpeed+=5;
			else if (MaxSpeed < 500)
			{
				MaxSpeed+=5;
				Global.AdjustmentDistance = 3000; 
			}
			else
			{
				MaxSpeed+=2;
				Global.AdjustmentDistance = 4000; 
			}
 
                   MaxSpeed += 10;
			    // Bands are checked from the highest down. At 200 or below, the Global traffic
			    // values are left unchanged.
			    if (MaxSpeed > 400)
			     {
			     			Global.DistanceBetweenVehicles = 900;
		                 	  Global.OnwardVehicleSpeed = 5;
		                      Global.OppositeVehicleSpeed = -4;
			     }
			    else if (MaxSpeed > 300)
			     {
			     			Global.DistanceBetweenVehicles = 700;
		                 	  Global.OnwardVehicleSpeed = 4;
		                      Global.OppositeVehicleSpeed = -3.5f;
			     }
			     else if (MaxSpeed > 200)
			     {
			     			 Global.DistanceBetweenVehicles = 500;
		                 	  Global.OnwardVehicleSpeed = 3.5f;
		                      Global.OppositeVehicleSpeed = -3;
			     }
			     
	    }
 
	}
 
	public virtual void FixedUpdate (){
		if (Global.GameStarted){
 
		// Integer truncation, so z 1234.5 gives 123.
		distance =(int)( transform.localPosition.z/10);
 
		if(isGameOver == true)
		{
			if(showInstantGUI == true)
			{
				Score_moneyScript.text = "Cash     $ " + money;
				Score_moneyScript.style.fontSize =  Screen.width/33;
				
				Score_bonusScript.text = "Bonus   $ " + bonus;
				Score_bonusScript.style.fontSize =  Screen.width/33;
				
				// Integer division, so distance 123 gives a bonus of 12.
				disbonus = distance/10;
				
				Score_DistanceBonusScript.text = "Dist  bonus" +  "  -  $ " + disbonus;
				Score_DistanceBonusScript.style.fontSize = Screen.width/33;
				
				totalMoneyEarned = bonus + money + disbonus;
				Score_TotalScoreScript.text = "Total     $ " + totalMoneyEarned;
				Score_TotalScoreScript.style.fontSize = Screen.width/28;
				
				// The high score line appears only after this panel has been updated for 50
				// physics steps.
				if (highscoreCounter >= 50)
				{
					int highscore = PlayerPrefs.GetInt("HighScore");
 
					HighScoreScript.text = "HighScore   $ " + highscore;
					HighScoreScript.style.main.enabled = true;
					HighScoreScript.style.fontSize = Screen.width/30;
				}
				else highscoreCounter++;
				
			}
			
		}
 
		moneyUIScript.text = "      " + money;
		// Shows speed plus boost, for example 100 + 50 as "150 Kmph".
		speedUIScript.text = " " + ((speed + BoostSpeed)) + " Kmph";
 
		distanceUIScript.text = "                      "+ distance + " m";
 
		if (ResurrectGUI != null)
		{
			if(isGameOver == true && showResurrectGUI == true)
			{
				// Slides the panel left 0.02 per step until x is no longer positive. The cost is
				// (times resurrected + 1) × 500, so one earlier resurrection shows 1000.
				if(ResurrectGUI.transform.position.x > 0)
				{
					var resPoints = (Global.numberOfTimesResurrected + 1) * 500;
					
					ResurrectGUIScript.text = "Resurrect with "+ resPoints + " points" ;
 
					ResurrectGUI.transform.position = new Vector3( ResurrectGUI.transform.position.x - 0.02f,ResurrectGUI.transform.position.y,ResurrectGUI.transform.position.z);
				}
				
			}
		}
		if (InstantGUIElement != null)
		{
			if( isGameOver == true && showInstantGUI == true)
			{
				if(InstantGUIElement.transform.position.x > 0)
				{
					InstantGUIElement.transform.position = new Vector3(InstantGUIElement.transform.position.x - 0.04f,InstantGUIElement.transform.position.y,InstantGUIElement.transform.position.z);
				}
				
			}
		}
 
		// Below 2000 fuel the warning moves to x 0; otherwise it is parked at x 10000.
		if(fuelPoints < 2000)
			LowFuelText.transform.position = new Vector3(0,LowFuelText.transform.position.y,LowFuelText.transform.position.z);
		else
			LowFuelText.transform.position = new Vector3(10000,LowFuelText.transform.position.y,LowFuelText.transform.position.z);
 
		float localBikeX = bike.transform.localPosition.x;
		float localBikeY = bike.transform.localPosition.y;
		// Pins the bike's local z to 4 each step, keeping only x and y.
		bike.transform.localPosition = new Vector3(localBikeX,localBikeY, 4);
 
		// Requires speed > 0, so running dry while stopped gives no message here.
		if (fuelPoints <= 0 && onlyOnce == false && speed > 0)
		{
			onlyOnce = true;
			AudioPlayer.GetInstance().DecelerateSound(); 
			GameOverMessage="Out of fuel!";
		}
 
		if(isGameOver == false)
		{
			// Fuel is subtracted only while positive, so it can end below zero by less than one
			// fuelBurn.
			if(fuelPoints > 0)
				fuelPoints -= fuelBurn ;
 
			// Boost is cleared when either the boost speed or the boost fuel runs out.
			if (BoostSpeed <=0 || BoostFuel <=0)
			{
				BoostSpeed=0;
				boosterEffect.enableEmission = false;
				boosterEffect2.enableEmission = false;
			}
		// Uses ForceMode.Acceleration, which ignores mass; the forward push is speed plus boost on
		// every step.
		if(BikeContol.speed >=0)
			GetComponent<Rigidbody>().AddForce(new Vector3(0, 0, speed+BoostSpeed),ForceMode.Acceleration);
 
		bikeChild.transform.eulerAngles = new Vector3(0, 0, rotationAngle);
 
		// Decay runs before steering in the same step, so holding a turn nets +1 lean per step (+2
		// then -1 on the next step).
		if (rotationAngle > 0)
		rotationAngle-=1;
		else if (rotationAngle < 0)
		rotationAngle+=1;
		
		// The squeak plays once when lean passes ±14 at a speed above 20. The tyreSqueaking latch
		// resets only when lean returns to exactly 0.
		if(rotationAngle > 14 || rotationAngle < -14)
		{
			if (speed > 20 && !tyreSqueaking)
			AudioPlayer.GetInstance().TyreSqueakSound();
			tyreSqueaking = speed > 20;
		}
		else if (rotationAngle == 0) tyreSqueaking = false;
		if(fuelPoints > 0){
			if(Input.GetKeyDown(KeyCode.UpArrow) && fuelPoints>0)
			 	AudioPlayer.GetInstance().AccelerateSound(); 
			if(Input.GetKeyUp(KeyCode.UpArrow))
			    AudioPlayer.GetInstance().DecelerateSound();
		}
		
		// && binds tighter than ||. Because of short-circuiting, ControlsForAndroid, and its speed
		// decay, runs only when the up key is not held.
		if(Input.GetKey(KeyCode.UpArrow) && fuelPoints > 0 || ControlsForAndroid() && fuelPoints > 0)
		{
			// The check comes before the add, so speed can end up to 5 above MaxSpeed.
			if (!(speed>MaxSpeed))
			speed +=5 ;
			
			if(BoostFuel>0)
			updateBoostSpeed();
 
		}
		else BoostSpeed=0;
 
		if(Input.GetKey(KeyCode.DownArrow)){
			// Brakes by brakeFactor only if the bike moved more than 0.5 in z since the last step,
			// for example from 100 to 90. Otherwise speed drops straight to 0.
			if(!(prevPositionOfBike >= transform.localPosition.z-0.5f) && BikeContol.speed > 0)
				speed = (int)(speed- brakeFactor);
			else BikeContol.speed = 0;
		}
 
		if(Input.GetKey(KeyCode.LeftArrow) || Input.acceleration.x < -0.1f)
		{
			// Steering needs more than 0.2 of forward z progress since the last step and keeps
			// local x within -29 to 27.5, moving 0.7 in world x per step. A tilt beyond ±0.1
			// counts as a key press.
			if(!(prevPositionOfBike >= transform.localPosition.z-0.2f))
			{
				if(bike.transform.localPosition.x > -29)
				{
					bike.MovePosition(new Vector3(bike.transform.position.x - 0.7f,bike.transform.position.y,bike.transform.position.z));
				
					if(rotationAngle < 15)
						rotationAngle+=2;
				}
			}
 
		}
 
		if(Input.GetKey(KeyCode.RightArrow) || Input.acceleration.x > 0.1f)
		{
			if(!(prevPositionOfBike >= transform.localPosition.z-0.2f))
			{
				if(bike.transform.localPosition.x <27.5f){
				bike.MovePosition(new Vector3(bike.transform.position.x + 0.7f,bike.transform.position.y,bike.transform.position.z));
				if(rotationAngle > -15)
					rotationAngle-=2;
			}
			}
 
		}
 
		prevPositionOfBike = transform.localPosition.z ;
 
		}//is game over loop
		else transform.GetComponent<Rigidbody>().isKinematic = true;
 
		}//GameStarted
	}
 
	/// <summary>
	/// The first touch Began, Moved or Stationary returns true; touches after it are not checked.
	/// </summary>
	public virtual bool ControlsForAndroid(){
		//Touch
		foreach(Touch touch in Input.touches){
			// With no fuel, a Began touch neither returns nor plays a sound, and the loop moves on
			// to the next touch.
			if(touch.phase == TouchPhase.Began && fuelPoints>0){
 
				AudioPlayer.GetInstance().AccelerateSound(); 
			return true;
			} 
			if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
			{
		 		return true;
		 	}
 
		 	// An Ended touch plays the decelerate sound and keeps scanning.
		 	if (touch.phase == TouchPhase.Ended)
		 	 AudioPlayer.GetInstance().DecelerateSound(); 
		}
		// When no touch holds, speed loses a tenth by integer division each call, for example from
		// 55 to 50, and drops to 0 at 10 or below. This gives coasting its slowdown.
		if (speed > 10)
		 	speed -= (speed/10);
		 else speed=0;
		return false;
	}
 
	public virtual void CheckIfBikeIsSlowingDown(){
	}
 
	public virtual void  OnGUI (){
			if( BoostSpeed > 0)
			{
				var BikeCamPos = new Vector3();
 
 
				BikeCamPos.x = Camera.transform.localPosition.x;
				BikeCamPos.y = Camera.transform.localPosition.y;
				BikeCamPos.z = -24;
				// PingPong(0.035, 1) is always 0.035, so each OnGUI call moves the camera 3.5% of
				// the way toward z -24. From -20, one call reaches -20.14.
				Camera.transform.localPosition =  (Vector3.Lerp (Camera.transform.localPosition,BikeCamPos , Mathf.PingPong (0.035f, 1f)));
 
			}
	}
 
	/// <summary>
	/// Called on each accelerating physics step, so BoostFuel counts the steps of boost left, each
	/// giving +50.
	/// </summary>
	public virtual void updateBoostSpeed(){
		if (BoostFuel>0)
		{
		    BoostSpeed = 50;
		    BoostFuel--;
			boosterEffect.enableEmission = true;
			boosterEffect2.enableEmission = true;
		}
	}
	public virtual  void Main (){}
}
