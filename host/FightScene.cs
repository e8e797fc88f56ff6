// The player's fight prefabs: the attack and assassination games (the core on a RectTransform, its canvas with the intro, the
// attack, defence and fake-defence buttons with their blood, the critical bar and button) and the special skills' buttons and counters.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	const float CANVAS_INTRO = 1f;	// the canvas' intro; its end starts the game (MiniGame_Attack_canvas.StartMiniGame)
	const float FIGHT_CLIP = 1f;	// buttons and counters play a one-second clip at 1/duration (PrepareButton, the specials' counters)
	const int ATTACK_DESCRIPTION = 10;	// systemWords: "Prepare for fight"
	const int ASSASSINATION_DESCRIPTION = 11;	// "Prepare"

	static partial void BuildFightPrefabs(Player player) {
		player.playerAttack.attackGame = FightGame<MiniGame_Attack_core>("attackGame", ATTACK_DESCRIPTION);
		player.playerAttack.assasinationGame = FightGame<MiniGame_Assasination_core>("assasinationGame", ASSASSINATION_DESCRIPTION);
		// Indexed by SpecialSkill.specialID: enrage, terror. A special button that runs out is a miss.
		player.playerStats.specialSkillPrefabs = new[] {
			TimedPrefab<MiniGame_Attack_enrageButton>("enrageButton", "MissEnemy").gameObject,
			TimedPrefab<MiniGame_Attack_terrorButton>("terrorButton", "MissEnemy").gameObject,
		};
		player.playerStats.specialSkillCounters = new[] { TimedPrefab<DestroyAfterAnimation>("enrageCounter", "DestroyItem").gameObject,
			TimedPrefab<DestroyAfterAnimation>("terrorCounter", "DestroyItem").gameObject };
	}

	// One attack game: the core sized to the screen, its canvas (whose intro starts the game), the critical bar with its button hidden,
	// and the button prefabs it spawns. A tap calls AttackEnemy on an attack button and MissPlayer on a defence button; when their
	// clip runs out the attack is missed (MissEnemy) and the enemy's blow lands (AttackPlayer; the fake button's override turns
	// both round, so tapping a red shield hurts).
	static GameObject FightGame<T>(string name, int description) where T : MiniGame_Attack_core {
		GameObject prefab = Engine.NewPrefab(name);
		prefab.AddComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
		T core = prefab.AddComponent<T>();

		core.canvasObject = Build.Ui("gameCanvas", prefab.transform);
		MiniGame_Attack_canvas canvas = core.canvasObject.AddComponent<MiniGame_Attack_canvas>();
		canvas.coreScript = core;
		canvas.messageIdentifier = description;
		canvas.gameDescription = Build.Text("gameDescription", canvas.transform);
		canvas.gameObject.AddComponent<Animator>().AddState("intro", Build.Clip("intro", CANVAS_INTRO, "StartMiniGame", CANVAS_INTRO));

		core.specialAttackBar_Object = Build.Add<Image>("specialAttackBar", prefab.transform);
		core.specialAttackBar_SkillButton = Build.Ui("criticalButton", prefab.transform, false);	// taps MiniGame_Attack_core.UseCritical

		GameObject blood = TimedPrefab<MiniGame_attack_blood>("blood", "DestroyThis").gameObject;
		core.normalAttackObject = AttackButton<MiniGame_Attack_attackButton>("attackButton", "MissEnemy").gameObject;
		MiniGame_Attack_defenseButton defence = AttackButton<MiniGame_Attack_defenseButton>("defenseButton", "AttackPlayer");
		defence.bloodPrefab = blood;
		core.normalDefenseObject = defence.gameObject;
		MiniGame_Attack_fakeDefenseButton fake = AttackButton<MiniGame_Attack_fakeDefenseButton>("fakeDefenseButton", "AttackPlayer");
		fake.bloodPrefab = blood;
		core.fakeDefenseObject = fake.gameObject;
		return prefab;
	}

	// A fight button (tagged "AttackButton": specials, terror and boss stuns clear them).
	static T AttackButton<T>(string name, string onClipEnd) where T : Component {
		T button = TimedPrefab<T>(name, onClipEnd);
		button.gameObject.tag = "AttackButton";
		return button;
	}

	// A UI prefab whose Animator's default clip calls onClipEnd on it when it ends (tests build the bosses' buttons with it too).
	public static T TimedPrefab<T>(string name, string onClipEnd) where T : Component {
		GameObject prefab = UiPrefab(name);
		prefab.AddComponent<Animator>().AddState("timer", Build.Clip(name, FIGHT_CLIP, onClipEnd, FIGHT_CLIP));
		return prefab.AddComponent<T>();
	}
}
