/*
 * Pushes each VEHICLE-tagged collider that enters this trigger 3 units along its local x axis.
 */
using System;
using UnityEngine;

[Serializable]
public class UpdateDivider : MonoBehaviour
{
	public virtual void  OnTriggerEnter(Collider other)
	{
		if (other.transform.tag == "VEHICLE")
		{
			float pos = other.transform.localPosition.x + 3;
			other.transform.localPosition = new Vector3(pos, other.transform.localPosition.y, other.transform.localPosition.z);
		}
	}
}
