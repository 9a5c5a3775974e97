/*
 * Runs a police bike that chases the player each frame once the game has started and until it is
 * over. When the player's bike speed is above 10 the police drop back; otherwise they close in
 * beside the player. A frame counter then tracks how long the police stay within 3 units behind
 * the player. That counter drives a fill image, and past 200 it ends the run with a busted
 * message, stops the music and grants a random money bonus.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class PoliceMovement : MonoBehaviour
{
	public Transform userBike;
	public float i = 1;
	public float speed = 0.02f;

	[NonSerialized]
	public static PoliceMovement playerInstance;
	public Transform Bike;
	/// <summary>
	/// Counts frames spent close behind the player minus frames spent away from it, and never drops
	/// below zero.
	/// </summary>
	private int count = 0;
	public AudioClip Siren;
	public GameObject BustFillImage;


	public virtual void  Awake()
	{
		playerInstance = this;
	}

	public static PoliceMovement GetInstance()
	{
		return playerInstance;
	}
	// Use this for initialization
	public virtual void  Start()
	{
	}
	// Update is called once per frame
	public virtual void  Update()
	{
		// Once isGameOver is set, including by CheckIfGameOver below, the police stop moving and
		// the counter freezes.
		if (Global.GameStarted && !BikeContol.GetInstance().isGameOver)
		{
			if (BikeContol.speed > 10)
			{
				MovePoliceAwayFromPlayer();
			}
			else
			{
				MovePoliceBikeTowardsPlayer();
			}
			CheckIfGameOver();
		}
	}
	
	public virtual void  MovePoliceBikeTowardsPlayer()
	{
		// The police only approach while their z is no more than 2 units ahead of the bike's z.
		if (Bike.transform.position.z - transform.position.z > - 2)
		{
			Vector3 playerPosition = new Vector3(Bike.position.x, Bike.position.y, Bike.transform.position.z);
			// The target is 5 units to the side of the bike, toward larger x when the bike's x is
			// under 10: bike x 4 gives target x 9, and bike x 12 gives target x 7.
			if (Bike.position.x < 10)
			{
				playerPosition.x = Bike.position.x + 5;
			}
			else
			{
				playerPosition.x = Bike.position.x - 5;
			}
			// Mathf.PingPong(0.01, 1) is just 0.01, so each frame covers 1% of the gap from a
			// start nudged 0.1 forward in z.
			this.transform.position = Vector3.Lerp(this.transform.position + new Vector3(0, 0, 0.1f), playerPosition, Mathf.PingPong(0.01f, 1));
		}
	}

	public virtual void  MovePoliceAwayFromPlayer()
	{
		// The police drop back only while the gap is under 28; with a target 20 units behind and a
		// factor of 0.01, they move 0.2 units back per frame.
		if (Bike.transform.position.z - transform.position.z < 28)
		{
			Vector3 fallbackPosition = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z - 20);
			this.transform.position = Vector3.Lerp(this.transform.position, fallbackPosition, Mathf.PingPong(0.01f, 1));
		}
	}

	public virtual void  CheckIfGameOver()
	{

		if (Bike.transform.position.z - transform.position.z < 3)
		{
			count++;
			// The fill grows by 0.005 per frame, so 200 frames fill the bar to 1.0 and the bust
			// fires on the 201st.
			var currFill = count * 0.005f;
			BustFillImage.transform.GetComponent<Image>().fillAmount = currFill;
		}
		else if (count>0)
		{
			count--;
			var currFill = count * 0.005f;
			BustFillImage.transform.GetComponent<Image>().fillAmount = currFill;
		}

		if (count > 200)
		{
			// Any message already set elsewhere is kept.
			if (BikeContol.GetInstance().GameOverMessage == string.Empty)
			{
				BikeContol.GetInstance().GameOverMessage = "BUSTED!!";
			}
			BikeContol.GetInstance().isGameOver = true;
			BikeContol.GetInstance().showInstantGUI = true;
			StartCoroutine(AudioPlayer.GetInstance().StopBackgroundMusic());
			// The bonus is 2% to 10% of money, truncated to an int: 10000 money gives 200 to 1000.
			BikeContol.GetInstance().bonus = (int)(BikeContol.GetInstance().money * UnityEngine.Random.Range(0.02f, 0.1f));
		}

	}

	public virtual void  playSirenSound()
	{
		GetComponent<AudioSource>().PlayOneShot(Siren);
	}
}
