// The player's fight prefabs: the attack and assassination games and the special skills' buttons and counters.
using UnityEngine;

public static partial class Scenes {
	static partial void BuildFightPrefabs(Player player) {
		player.playerAttack.attackGame = Engine.NewPrefab("attackGame");
		player.playerAttack.assasinationGame = Engine.NewPrefab("assasinationGame");
		player.playerStats.specialSkillPrefabs = new[] { Engine.NewPrefab("enrageButton"), Engine.NewPrefab("terrorButton") };
		player.playerStats.specialSkillCounters = new[] { Engine.NewPrefab("enrageCounter"), Engine.NewPrefab("terrorCounter") };
	}
}
