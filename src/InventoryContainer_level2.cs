/*
 * Adds a notes puzzle: each index pairs a hidden note showing a random digit with a visible map
 * piece, and SetInt swaps one for the other.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryContainer_level2 : InventoryContainer {

	public GameObject[] notesObjects;
	public GameObject[] mapObjects;
	public Text[] notesTexts;
	[HideInInspector]
	public int[] notesValues;

	public Text textMapDescription;

	protected LevelManager_level2 levelManager_level2;
	public override void onAwake(LevelManager levelManager)
	{
		base.onAwake(levelManager);

		levelManager_level2 = (LevelManager_level2)levelManager;
		notesValues = new int[notesTexts.Length];
		for(int i=0; i<notesValues.Length; i++)
		{
			// Random.Range with ints excludes the upper bound, so each value is 1 to 9.
			// notesObjects and mapObjects need at least as many entries as notesTexts.
			notesValues[i] = Random.Range(1,10);
			notesTexts[i].text = notesValues[i].ToString("0");
			notesObjects[i].SetActive(false);
			mapObjects[i].SetActive(true);
		}
	}

	public override void translateInventory ()
	{
		textMapDescription.text = levelManager.player.translator.menuWords[71];
	}

	/// <summary>
	/// Reveals the note at value and hides its map piece, then returns true only once every note is
	/// active. For example, with three notes it returns true after the last unrevealed index is
	/// passed.
	/// </summary>
	public override bool SetInt(int value)
	{
		notesObjects[value].SetActive(true);
		mapObjects[value].SetActive(false);
		bool isAllOpen = true;
		for(int i=0; i<notesObjects.Length; i++)
		{
			if(!notesObjects[i].activeSelf)
			{
				isAllOpen = false;
				break;
			}
		}
		return isAllOpen;
	}
	
}
