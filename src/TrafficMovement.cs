/*
 * Moves a traffic vehicle along world z at a speed whose sign gives its direction. It respawns the
 * vehicle ahead of the previous one in a random lane and direction. Trigger contacts with other
 * vehicles and dividers either halt it or send it back into the queue. Global supplies the
 * per-direction speeds and the z of the last placed vehicle, which every respawn reads and
 * advances.
 */
using System;
using UnityEngine;

[Serializable]
public class TrafficMovement : MonoBehaviour
{
    object position;
    public float speed;



	// Use this for initialization
	public virtual void  Start()
	{
		
		// The speed is cleared and then immediately replaced by updateVehicle.
		speed = 0;
		updateVehicle(300);
	}

	public virtual void  FixedUpdate()
	{
		// A speed of zero means the vehicle has stopped and stays put until updateVehicle assigns
		// a new speed.
		if (speed != 0)
		{
			transform.position = transform.position + Vector3.forward * speed;
		}
		// The current sign decides which global speed is re-read, so changes made to Global take
		// effect on the next physics step.
		if (speed > 0)
		{
			speed = Global.OnwardVehicleSpeed; //these overwrite existing speed values ,, 
		}
		else if (speed < 0)
		{
			speed = Global.OppositeVehicleSpeed;
		}

	}
	public virtual void  updateVehicle(float nextPosition)
	{
		// On a coin flip, the vehicle either faces back at 180 degrees with the opposite-direction
		// speed or faces forward with the onward speed, each in its own x range.
		if (0.5 < UnityEngine.Random.value)
		{
			speed = Global.OppositeVehicleSpeed;
			int random = UnityEngine.Random.Range(2, -12);
			transform.localPosition = (new Vector3(random, transform.localPosition.y, transform.localPosition.z));
			transform.eulerAngles = new Vector3(0, 180, 0);
		}
		else
		{
			speed = Global.OnwardVehicleSpeed;
			transform.eulerAngles = new Vector3(0, 0, 0);
			int random = UnityEngine.Random.Range(-23, -37);
			transform.localPosition = (new Vector3(random, transform.localPosition.y, transform.localPosition.z));
		}
		
		// Each respawn sits one gap beyond the last one placed: last z 1000 and distance 150 put
		// this vehicle at 1150, which becomes the new last position.
		float pos = Global.lastPositionforTraffic + Global.DistanceBetweenVehicles;
		transform.position = new Vector3(transform.position.x, transform.position.y, pos);
		Global.lastPositionforTraffic = transform.position.z;
		
		Debug.Log("position is " + transform.position.z + " counter is " + Global.counter + " distance is " + Global.DistanceBetweenVehicles);
	}

	public virtual void  OnTriggerEnter(Collider other)
	{
		// A vehicle touching an object named "divider" stops when the x test holds; other
		// VEHICLE-tagged objects are read as traffic.
		if (other.transform.tag == "VEHICLE")
		{
			if (other.transform.name == "divider")
			{
				if (transform.localPosition.x < - 8 || transform.localPosition.x > - 26)
				{
					speed = 0;
				}
			}
			else
			{
				var other_Script = (TrafficMovement) other.GetComponent(typeof(TrafficMovement));
				// The vehicle is respawned only when the other vehicle moves the same way or this
				// one is stopped (product 0 or more), and only when it is more than 1000 units
				// ahead of the player's bike in z.
				if (other_Script.speed != 0)
				{
					if (other_Script.speed * speed >= 0)
					if ((this.transform.localPosition.z - BikeContol.GetInstance().transform.localPosition.z) > 1000)
					updateVehicle(0);
				}
				else
				{
					// Touching a stopped vehicle stops this one too, so stalls spread along a
					// lane.
					speed = 0;
				}
			}
		}
		
	}

	/// <summary>
	/// Repeats the OnTriggerEnter rules on every physics step while the overlap lasts.
	/// </summary>
	public virtual void  OnTriggerStay(Collider other)
	{

		if (other.transform.tag == "VEHICLE")
		{
			if (other.transform.name == "divider")
			{
				if (transform.localPosition.x < - 8 || transform.localPosition.x > - 26)
				{
					speed = 0;
				}
			}
			else
			{
				var other_Script = (TrafficMovement) other.GetComponent(typeof(TrafficMovement));
				if (other_Script.speed != 0)
				{
					if (other_Script.speed * speed >= 0)
						if ((this.transform.localPosition.z - BikeContol.GetInstance().transform.localPosition.z) > 1000)
							updateVehicle(0);
				}
				else
				{
					speed = 0;
				}
			}
		}
		
	}
}
