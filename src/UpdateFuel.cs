/*
 * Moves a fuel pickup 5000 to 9999 units ahead into one of two x bands whenever the bike or its
 * tail touches it. Only a touch by the bike itself adds 2000 fuel points, plays a sound and shows
 * "FUEL".
 */
using System;
using UnityEngine;

[Serializable]
public class UpdateFuel : MonoBehaviour
{
	public virtual void  OnTriggerEnter(Collider other)
	{
		if (other.transform.tag == "BIKE" || other.transform.tag == "TAIL")
		{
			float pos = this.transform.localPosition.z + (UnityEngine.Random.Range(5000, 10000));
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, pos);
			
			if (0.5 < UnityEngine.Random.value)
			{
				// The integer Range excludes its maximum, so the bands are x 5 to 18 and x 31 to
				// 44.
				int random = UnityEngine.Random.Range(5, 19);
				transform.localPosition = new Vector3(random, transform.localPosition.y, transform.localPosition.z);
			}
			else
			{
				int random = UnityEngine.Random.Range(31, 45);
				transform.localPosition = new Vector3(random, transform.localPosition.y, transform.localPosition.z);
			}
			// A TAIL touch only relocates the pickup.
			if (other.transform.tag == "BIKE")
			{
				BikeContol.GetInstance().fuelPoints = BikeContol.GetInstance().fuelPoints + 2000;
				AudioPlayer.GetInstance().FuelCollectSound();
				CheckIfBikeCollided.WritePointsOnScreen("FUEL");
			}
		}
	}
}
