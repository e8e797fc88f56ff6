/*
 * Turns every non-null GameObject in elements on or off together, for one equipment slot's
 * visuals.
 */
using UnityEngine;

[System.Serializable]
public class PlayerEquipment_Element
{
	public GameObject[] elements;
	
	public void EnableArmor()
	{
		for(int i=0;i<elements.Length;i++)
		{
			if(elements[i])
				elements[i].SetActive(true);
		}
	}
	
	public void DisableArmor()
	{
		for(int i=0;i<elements.Length;i++)
		{
			if(elements[i])
				elements[i].SetActive(false);
		}
	}
}
