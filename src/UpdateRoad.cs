/*
 * Recycles objects as they leave this trigger, according to their tag. Road segments jump to the
 * next slot in a chain spaced 2000 apart and randomly keep or hide their divider. Vehicles are
 * respawned through TrafficMovement. Money holders are placed 1500 to 1999 beyond the last one,
 * with their coins scattered around a random x. Boosts jump 10000 to 19999 ahead into one of two x
 * bands.
 */
using System;
using UnityEngine;

[Serializable]
public class UpdateRoad : MonoBehaviour
{
	/// <summary>
	/// This is the z of the next road slot. The first segment goes to 5000, the next to 7000, and
	/// so on.
	/// </summary>
	private int nextPosition = 5000;
	private int previousMoneyPosition = 1000;
	
	
	public virtual void  OnTriggerExit(Collider other)
	{
		if (other.transform.tag == "ROAD")
		{
			other.transform.position = new Vector3(other.transform.position.x, other.transform.position.y, nextPosition);
			var divider = other.transform.FindChild("divider");
			
			// The null check governs the whole if/else. Values above 0.4 (about 60%) put the
			// divider at its road height, and the rest move it 1000 units below.
			if (divider != null)
			if (0.4 < UnityEngine.Random.value)
			{
				divider.transform.localPosition = new Vector3(divider.transform.localPosition.x, 5.603911f, divider.transform.localPosition.z);
			}
			else
			{
				divider.transform.localPosition = new Vector3(divider.transform.localPosition.x, -1000, divider.transform.localPosition.z);
			}
			nextPosition += 2000;
		}
		
		if (other.transform.tag == "VEHICLE")
		{
			var other_Script = (TrafficMovement) other.transform.GetComponent(typeof(TrafficMovement));
			if (other_Script != null)
			other_Script.updateVehicle(BikeContol.GetInstance().transform.position.z);
		}
		if (other.transform.tag == "MONEYHOLDER")
		{

            // previousMoneyPosition stores this z truncated to an int, so each holder is spaced
            // from the last one.
            float pos = previousMoneyPosition + UnityEngine.Random.Range(1500, 2000);
			other.transform.localPosition = new Vector3(other.transform.localPosition.x, other.transform.localPosition.y, pos);
			previousMoneyPosition = (int) other.transform.localPosition.z;

			int moneyPositions = UnityEngine.Random.Range(10, 40);
			foreach (Transform Money in other.transform)
			{
				// Each coin gets x equal to the shared base (10 to 39) plus an offset from -8 to
				// 7.
				int random = moneyPositions + UnityEngine.Random.Range(-8, 8);
				Money.transform.localPosition = new Vector3(random, Money.transform.localPosition.y, Money.transform.localPosition.z);
			}
		}
		if (other.transform.tag == "BOOST")
		{
			// Uses the same two x bands as the fuel pickup, 5 to 18 or 31 to 44.
			float pos = other.transform.localPosition.z + UnityEngine.Random.Range(10000, 20000);
			other.transform.localPosition = new Vector3(other.transform.localPosition.x, other.transform.localPosition.y, pos);
			if (0.5 < UnityEngine.Random.value)
			{
				int random = UnityEngine.Random.Range(5, 19);
				other.transform.localPosition = new Vector3(random, other.transform.localPosition.y, other.transform.localPosition.z);
			}
			else
			{
				int random = UnityEngine.Random.Range(31, 45);
				other.transform.localPosition = new Vector3(random, other.transform.localPosition.y, other.transform.localPosition.z);
			}
		}
		
	}
}
