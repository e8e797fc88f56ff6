/*
 * Base class for the player's special skills. Each one stores the player, a button prefab and a
 * specialID that subclasses set. CreateSpecialButton spawns that prefab on the current attack
 * mini-game canvas at a random spot with a random duration.
 */
using UnityEngine;

public class SpecialSkill
{
	public const int SPECIAL_ID_ENRAGE = 0;
	public const int SPECIAL_ID_TERROR = 1;

	public const float ENRAGE_DURATION = 5f;
	public const float ENRAGE_VALUE = 0.5f;

	/// <summary>
	/// Not const because SkillFunctions_endurance_3 overwrites it per run.
	/// </summary>
	public static float TERROR_DURATION = 2f;

	protected Player player;
	public GameObject prefab;
	public int specialID;

	public SpecialSkill(Player player, GameObject prefab)
	{
		this.player = player;
		this.prefab = prefab;
	}

	public virtual void CreateSpecialButton(MiniGame_Attack_core coreScript, int choosenEnemyID, Rect _rCanvasSize)
	{
		GameObject buttonObject = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		Transform buttonTransform = buttonObject.transform;
		buttonTransform.SetParent(player.currentAttackGame._tGameCanvas);
		// Placing the button first among its siblings draws it behind the canvas's later children.
		buttonTransform.SetAsFirstSibling();

		MiniGame_Attack_specialButton specialButton = buttonObject.GetComponent<MiniGame_Attack_specialButton>();
		// Random.Range takes a min and a max, so x spans from x to width and y spans from height
		// to y.
		specialButton.PrepareButton(coreScript, choosenEnemyID,
			Random.Range(_rCanvasSize.x, _rCanvasSize.width),
			Random.Range(_rCanvasSize.height, _rCanvasSize.y),
			Random.Range(player.playerStats.attack_duration.min, player.playerStats.attack_duration.max));
	}
}
