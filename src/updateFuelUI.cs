/*
 * Sets this Image's fill to the bike's fuelPoints × 0.0001, so 10000 points is full. Updates stop
 * once the fill is 0.05 or below.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class updateFuelUI : MonoBehaviour
{
	public virtual void Update ()
	{
		if (!(((Image)transform.GetComponent (typeof(Image))).fillAmount <= 0.05f)) {
			float fuel = (BikeContol.GetInstance ().fuelPoints) * (0.0001f);
			((Image)transform.GetComponent (typeof(Image))).fillAmount = fuel;
		}
	}
		
	public virtual void Main ()
	{
	}
}
