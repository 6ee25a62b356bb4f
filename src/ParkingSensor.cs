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

	/// <summary>
	/// Any collision counts as a crash except the parking spot, the ground and this object's own
	/// collider. FindWithTag returns null if no object is tagged GameManager, and SendMessage then
	/// throws.
	/// </summary>
	public virtual void OnCollisionEnter(Collision collision)
	{
		if (!((Component)collision.collider).CompareTag("ParkingSpot") && !((Component)collision.collider).CompareTag("Ground") && collision.collider != ((Component)this).collider)
		{
			GameObject.FindWithTag("GameManager").SendMessage("crash");
		}
	}

	/// <summary>
	/// Entering and leaving parking-spot triggers are reported to the GameManager object.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other)
	{
		if (((Component)other).CompareTag("ParkingSpot"))
		{
			GameObject.FindWithTag("GameManager").SendMessage("parkingSpotEnter");
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (((Component)other).CompareTag("ParkingSpot"))
		{
			GameObject.FindWithTag("GameManager").SendMessage("parkingSpotExit");
		}
	}
}
