/*
 * Runs a bike picker that shows one of five bike models at a time and cycles through them with
 * wraparound. Each step updates a speed bar and a mileage bar from GlobalBikeInfo and refreshes
 * the lock icon and buy button. Ownership and money live in PlayerPrefs under "BikeNumberN" and
 * "Money". Buying deducts 20000 times the bike number. Confirming an owned bike stores its number
 * and stats in PlayerPrefs and loads the "Initial" scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[System.Serializable]
public class SelectBike : MonoBehaviour
{
	public GameObject bike1;
	public GameObject bike2;
	public GameObject bike3;
	public GameObject bike4;
	public GameObject bike5;
	/// <summary>
	/// Numbers run from 1 to 5, matching bike1 to bike5.
	/// </summary>
	public int currentBike = 1;
	public GameObject SpeedFill;
	public GameObject MileageFill;
	public GameObject Instructions;
	private InstantGuiWindow Instructions_Script;
	public GameObject LockIcon;
	private InstantGuiElement LockIconScript;
	public GameObject UnlockButton;
	private InstantGuiButton UnlockButtonScript;	



	// Use this for initialization
	public virtual void  Start()
	{
		bike2.SetActive(false);
		bike3.SetActive(false);
		bike4.SetActive(false);
		bike5.SetActive(false);
		// All five models start hidden so that only the one nextVehicle turns on is visible.
		bike1.SetActive(false);
		currentBike = PlayerPrefs.GetInt("currentBike");
		// The saved bike is stepped back by one so that nextVehicle below lands on it again: saved
		// 3 becomes 2 and then shows 3. Saved 1, or 0 when nothing is stored, becomes 5 and then
		// shows bike 1.
		if (currentBike == 1 || currentBike == 0)
		{
			currentBike = 5;
		}
		else
		{
			currentBike--;
		}

		// Bike 1 is always marked owned.
		PlayerPrefs.SetInt("BikeNumber1", 1);
		// These must be fetched before nextVehicle, because it calls RefreshLockIcon, which uses
		// both GUI scripts.
		UnlockButtonScript = UnlockButton.GetComponent<InstantGuiButton>();
		Instructions_Script = Instructions.GetComponent<InstantGuiWindow>();
		LockIconScript = LockIcon.GetComponent<InstantGuiElement>();
		nextVehicle();

	}
	
	/// <summary>
	/// Steps back one bike, wrapping from 1 to 5, hides the old model and shows the new one. Any
	/// currentBike outside 1 to 5 matches no branch and leaves the models unchanged.
	/// </summary>
	public virtual void  PreviousVehicle()
	{
		if (currentBike == 1)
		{
			bike1.SetActive(false);
			bike5.SetActive(true);
			currentBike = 5;
			// The speed bar is speed times 0.001, so a speed of 1000 fills it. The mileage bar is
			// (8 - mileage) times 0.1, so a lower mileage value gives a longer bar: mileage 3
			// gives 0.5.
			SpeedFill.transform.GetComponent<Image>().fillAmount = GlobalBikeInfo.bike5Speed * 0.001f;
			MileageFill.transform.GetComponent<Image>().fillAmount = (8 - GlobalBikeInfo.bike5Mileage) * 0.1f;

		}
		else if (currentBike == 2)
		{
			bike2.SetActive(false);
			bike1.SetActive(true);
			currentBike = 1;
			SpeedFill.transform.GetComponent<Image>().fillAmount = GlobalBikeInfo.bike1Speed * 0.001f;
			MileageFill.transform.GetComponent<Image>().fillAmount = (8 - GlobalBikeInfo.bike1Mileage) * 0.1f;
		}
		else if (currentBike == 3)
		{
			bike3.SetActive(false);
			bike2.SetActive(true);
			currentBike = 2;
			SpeedFill.transform.GetComponent<Image>().fillAmount = GlobalBikeInfo.bike2Speed * 0.001f;
			MileageFill.transform.GetComponent<Image>().fillAmount = (8 - GlobalBikeInfo.bike2Mileage) * 0.1f;
		}
		else if (currentBike == 4)
		{
			bike4.SetActive(false);
			bike3.SetActive(true);
			currentBike = 3;
			SpeedFill.transform.GetComponent<Image>().fillAmount = GlobalBikeInfo.bike3Speed * 0.001f;
			MileageFill.transform.GetComponent<Image>().fillAmount = (8 - GlobalBikeInfo.bike3Mileage) * 0.1f;
		}
		else if (currentBike == 5)
		{
			bike5.SetActive(false);
			bike4.SetActive(true);
			currentBike = 4;
			SpeedFill.transform.GetComponent<Image>().fillAmount = GlobalBikeInfo.bike4Speed * 0.001f;
			MileageFill.transform.GetComponent<Image>().fillAmount = (8 - GlobalBikeInfo.bike4Mileage) * 0.1f;
		}
		RefreshLockIcon();

	}
	
	/// <summary>
	/// Mirrors PreviousVehicle in the other direction, wrapping from 5 to 1.
	/// </summary>
	public virtual void  nextVehicle()
	{

		if (currentBike == 1)
		{
			bike1.SetActive(false);
			bike2.SetActive(true);
			currentBike = 2;
			SpeedFill.transform.GetComponent<Image>().fillAmount = GlobalBikeInfo.bike2Speed * 0.001f;
			MileageFill.transform.GetComponent<Image>().fillAmount = (8 - GlobalBikeInfo.bike2Mileage) * 0.1f;
		}
		else if (currentBike == 2)
		{
			bike2.SetActive(false);
			bike3.SetActive(true);
			currentBike = 3;
			SpeedFill.transform.GetComponent<Image>().fillAmount = GlobalBikeInfo.bike3Speed * 0.001f;
			MileageFill.transform.GetComponent<Image>().fillAmount = (8 - GlobalBikeInfo.bike3Mileage) * 0.1f;
		}
		else if (currentBike == 3)
		{
			bike3.SetActive(false);
			bike4.SetActive(true);
			currentBike = 4;
			SpeedFill.transform.GetComponent<Image>().fillAmount = GlobalBikeInfo.bike4Speed * 0.001f;
			MileageFill.transform.GetComponent<Image>().fillAmount = (8 - GlobalBikeInfo.bike4Mileage) * 0.1f;
		}
		else if (currentBike == 4)
		{
			bike4.SetActive(false);
			bike5.SetActive(true);
			currentBike = 5;
			SpeedFill.transform.GetComponent<Image>().fillAmount = GlobalBikeInfo.bike5Speed * 0.001f;
			MileageFill.transform.GetComponent<Image>().fillAmount = (8 - GlobalBikeInfo.bike5Mileage) * 0.1f;
		}
		else if (currentBike == 5)
		{
			bike5.SetActive(false);
			bike1.SetActive(true);
			currentBike = 1;
			SpeedFill.transform.GetComponent<Image>().fillAmount = GlobalBikeInfo.bike1Speed * 0.001f;
			MileageFill.transform.GetComponent<Image>().fillAmount = (8 - GlobalBikeInfo.bike1Mileage) * 0.1f;
		}
		RefreshLockIcon();

	}
	
	/// <summary>
	/// This is a coroutine and must run through StartCoroutine. Nothing happens unless the current
	/// bike is owned.
	/// </summary>
	public virtual IEnumerator SaveBikeSelected()
	{
		if (PlayerPrefs.GetInt("BikeNumber" + currentBike) > 0)
		{
			// When the instructions window exists, it is moved into view and held for 2 seconds
			// before the scene changes.
			if (Instructions_Script != null)
			{
				Debug.Log("pos set");
				Instructions_Script.offset = new InstantGuiElementPos(-86, 90, 37, -30);
				yield return new WaitForSeconds(2);
			}
			PlayerPrefs.SetInt("currentBike", currentBike);
			// LoadScene completes on a later frame, so the PlayerPrefs writes below still run
			// before the switch.
			SceneManager.LoadScene("Initial");
			// SpeedLimit and Mileage come from GlobalBikeInfo, while MaxSpeed is fixed per bike,
			// rising from 100 for bike 1 to 400 for bike 5.
			if (currentBike == 1)
			{
				PlayerPrefs.SetInt("SpeedLimit", GlobalBikeInfo.bike1Speed);
				PlayerPrefs.SetFloat("Mileage", GlobalBikeInfo.bike1Mileage);
				PlayerPrefs.SetInt("MaxSpeed", 100);
			}
			else if (currentBike == 2)
			{
				PlayerPrefs.SetInt("SpeedLimit", GlobalBikeInfo.bike2Speed);
				PlayerPrefs.SetFloat("Mileage", GlobalBikeInfo.bike2Mileage);
				PlayerPrefs.SetInt("MaxSpeed", 150);
			}
			else if (currentBike == 3)
			{
				PlayerPrefs.SetInt("SpeedLimit", GlobalBikeInfo.bike3Speed);
				PlayerPrefs.SetFloat("Mileage", GlobalBikeInfo.bike3Mileage);
				PlayerPrefs.SetInt("MaxSpeed", 260);
			}
			else if (currentBike == 4)
			{
				PlayerPrefs.SetInt("SpeedLimit", GlobalBikeInfo.bike4Speed);
				PlayerPrefs.SetFloat("Mileage", GlobalBikeInfo.bike4Mileage);
				PlayerPrefs.SetInt("MaxSpeed", 320);
			}
			else if (currentBike == 5)
			{
				PlayerPrefs.SetInt("SpeedLimit", GlobalBikeInfo.bike5Speed);
				PlayerPrefs.SetFloat("Mileage", GlobalBikeInfo.bike5Mileage);
				PlayerPrefs.SetInt("MaxSpeed", 400);
			}
		}
	}
	
	/// <summary>
	/// Buys the current bike only when it is not yet owned and Money covers 20000 times its number,
	/// so bike 3 costs 60000. If either check fails, nothing changes.
	/// </summary>
	public virtual void  unlockBike()
	{
		string bikeNumber = "BikeNumber" + currentBike;
		Debug.Log("unlock bike  called" );
		Debug.Log(PlayerPrefs.GetInt(bikeNumber) + "    bikenum is"+ bikeNumber);
		if (PlayerPrefs.GetInt(bikeNumber) == 0 && PlayerPrefs.GetInt("Money") >= (currentBike * 20000))
		{
			PlayerPrefs.SetInt(bikeNumber, 1);
			
			int money = PlayerPrefs.GetInt("Money");
			money -= currentBike * 20000;
			PlayerPrefs.SetInt("Money", money);
			RefreshLockIcon();
			
		}

	}
	
	public virtual void  RefreshLockIcon()
	{
		Debug.Log("refresh icon called" );
		string bikeNumber = "BikeNumber" + currentBike;
		Debug.Log(PlayerPrefs.GetInt(bikeNumber) + "    bike refresh  is"+ bikeNumber);
		// Owned bikes hide both the lock icon and the buy button. Locked bikes show both.
		if (PlayerPrefs.GetInt(bikeNumber) > 0)
		{
			Debug.Log("disabling icon");
			LockIconScript.style.main.enabled = false;
			UnlockButtonScript.style.main.enabled = false;
		}
		else
		{
			LockIconScript.style.main.enabled = true;
			UnlockButtonScript.style.main.enabled = true;
		}
		// The label shows the price unlockBike charges.
		UnlockButtonScript.text = "BUY " + (currentBike * 20000);

	}
}
