/*
 * Activates every object in summoningElements at once when SummonMinions is called.
 */
using UnityEngine;

public class SummoningContainer : MonoBehaviour
{
	public GameObject[] summoningElements;

	public void SummonMinions()
	{
		for(int i = 0; i < this.summoningElements.Length; i++)
		{
			this.summoningElements[i].SetActive(true);
		}
	}
}
