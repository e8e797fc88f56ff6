/*
 * Shows exitObject only while a collider tagged Player is inside this trigger; it starts hidden
 * from Awake.
 */
using UnityEngine;

public class Level3_exitTrigger : MonoBehaviour
{
	public GameObject exitObject;

	void Awake()
	{
		this.exitObject.SetActive(false);
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			this.exitObject.SetActive(true);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
			this.exitObject.SetActive(false);
		}
	}
}
