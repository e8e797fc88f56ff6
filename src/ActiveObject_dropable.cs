/*
 * Searchable container whose loot is rolled once in Awake and given out on the first SearchAction;
 * after that, or when nothing was rolled, searching only sends message 29.
 */
using UnityEngine;

public class ActiveObject_dropable : ActiveObject {
	/// <summary>
	/// Przechowuje wylosowany element.
	/// </summary>
	protected int choosenElement;
	/// <summary>
	/// Zawiera informacje o tym czy ten obiekt mozna jeszcze przeszukac.
	/// </summary>
	protected bool isActive = true;

	void Awake()
	{
		// Integer Random.Range excludes 100, so roll is 0 to 99: 95–99 gives 4 (5%), 82–94 gives
		// 3, 68–81 gives 2, 55–67 gives 1, and 0–54 (55%) leaves it empty.
		int roll = Random.Range(0,100);
		if(roll >= 95)
			choosenElement = 4;
		else if(roll >= 82)
			choosenElement = 3;
		else if(roll >= 68)
			choosenElement = 2;
		else if(roll >= 55)
			choosenElement = 1;
		else
			isActive = false; 
	}

	/// <summary>
	/// Przeszukuje obiekt.
	/// </summary>
	public override void SearchAction()
	{
		if(isActive)
		{
			isActive = false;
			if(choosenElement == 4)
			{
				if(player.playerStats.dagger_Current < 3)
				{
					if(player.playerStats.dagger_Max <= player.playerStats.dagger_Current)
						player.playerStats.dagger_Max++;
					player.playerStats.AddDagger();
					player.SendSearchMessage(player.translator.searchWords[68], Vector3.zero);
				}
			}
			else if(choosenElement >= 1 && choosenElement <= 3)
			{
				player.SendSearchMessage(player.translator.searchWords[7], Vector3.zero);
				player.levelManager.GainExperience(choosenElement, true);
			}
			else
				player.SendSearchMessage(player.translator.searchWords[29], Vector3.zero);
		}
		else
			player.SendSearchMessage(player.translator.searchWords[29], Vector3.zero);
	}
}
