/*
 * Reports the vehicle's contacts to the object tagged "GameManager" with SendMessage. Solid
 * collisions with anything other than parking spots, the ground or this object's own collider send
 * "crash". Entering or leaving a parking-spot trigger sends the matching enter or exit message.
 */
using System;
using UnityEngine;

[Serializable]
public class ParkingSensor : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (!collision.collider.CompareTag("ParkingSpot") && !collision.collider.CompareTag("Ground") && collision.collider != collider)
		{
			// FindWithTag runs again on every collision rather than being stored.
			GameObject.FindWithTag("GameManager").SendMessage("crash");
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("ParkingSpot"))
		{
			GameObject.FindWithTag("GameManager").SendMessage("parkingSpotEnter");
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("ParkingSpot"))
		{
			GameObject.FindWithTag("GameManager").SendMessage("parkingSpotExit");
		}
	}
}
