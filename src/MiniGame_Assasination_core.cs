/*
 * Runs the assassination form of the attack mini-game: StartGame spawns timed attack buttons at
 * random canvas positions, and each button reports back through hitEnemy or missEnemy. Killing
 * every enemy on the alive list wins, ends combat and clears player.currentAttackGame. One miss, a
 * failed stamina payment or running through three buttons loses, and the loss hands the surviving
 * enemies to a newly spawned normal attack game. Both outcomes finish in End_AttackGame, which
 * stops the spawning coroutine and closes this game.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;

public class MiniGame_Assasination_core : MiniGame_Attack_core
{
	protected const float ATTACK_NOISE_RANGE = 2.5f;
	protected const int MAX_ATTACK_COUNT = 3;
	/// <summary>
	/// At 1, the first missed button already loses.
	/// </summary>
	protected const int MAX_MISS_COUNT = 1;
	
	protected int currentAttackCount;
	protected int currentMissCount;

	/// <summary>
	/// Combat starts as soon as this object wakes; in this class only the win path calls EndCombat.
	/// </summary>
	void Awake()
	{
		this.isAssasinationGame = true;
		if(this.player == null)
		{
			this.player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		}
		this.player.playerInterface.searchText_GO.SetActive(false);
		this._tGameCanvas = this.canvasObject.transform;
		this.gameCanvas = this.canvasObject.GetComponent<MiniGame_Attack_canvas>();
		this.player.levelManager.enemiesContainer.StartCombat();
	}

	public override void PrepareGame(bool useCameraAnimation = true, float startOffset = 0f)
	{
		this.player.actualMiniGame = this;
		
		this.player.playerInterface.ClearActiveObject();
		this.player.ClearInfoMessage();

		this.myGameObject = this.gameObject;
		
		this.GetCanvasSize();
		
		this.currentAttackCount = 0;
		this.currentMissCount = 0;
		// activeObject_enemyAlive holds indices into activeObject_enemy, and hitEnemy and the
		// buttons address enemies by these indices.
		this.activeObject_enemy.Add((ActiveObject_enemy)this.activeObject);
		this.activeObject_enemyAlive.Add(this.activeObject_enemy.Count - 1);
		
		if(useCameraAnimation == true)
		{
			iTween.MoveBy(this.player.mainCamera_GO, new Vector3(0f, 0f, CAMERA_MOVE_DISTANCE), CAMERA_MOVE_SPEED);
		}

		this.player.ShowWeapons();
	}

	/// <summary>
	/// Each pass picks a random alive index and wins at once if none is left or the picked enemy is
	/// gone or dead. Otherwise it spawns one button with a random lifetime from attack_duration and
	/// waits a random attack_speed interval. When the wait after the third button ends, the game is
	/// lost, unless a win or loss has already stopped this coroutine through StopAllCoroutines.
	/// </summary>
	protected override IEnumerator attackEnemy(float startOffset = 0f)
	{
		while(this.currentAttackCount < MAX_ATTACK_COUNT)
		{
			int choosenEnemyID = -1;
			if(this.activeObject_enemyAlive.Count > 0)
			{
				choosenEnemyID = this.activeObject_enemyAlive[Random.Range(0, this.activeObject_enemyAlive.Count)];
			}

			if(choosenEnemyID < 0 || this.activeObject_enemy[choosenEnemyID] == null || this.activeObject_enemy[choosenEnemyID].enemyStats.isDead == true)
			{
				this.onWin_AttackGame();
				yield break;
			}
			else
			{
				GameObject newObject = Instantiate(this.normalAttackObject, Vector3.zero, Quaternion.identity) as GameObject;
				Transform myButtonTransform = newObject.transform;
				myButtonTransform.SetParent(this._tGameCanvas);
				myButtonTransform.SetAsFirstSibling();
				
				MiniGame_Attack_attackButton attackButton = newObject.GetComponent<MiniGame_Attack_attackButton>();
				attackButton.PrepareButton(this, choosenEnemyID,
				                           Random.Range(this._rCanvasSize.x, this._rCanvasSize.width),
				                           Random.Range(this._rCanvasSize.height, this._rCanvasSize.y),
				                           Random.Range(this.player.playerStats.attack_duration.min, this.player.playerStats.attack_duration.max));
				this.currentAttackCount++;
				
				yield return new WaitForSeconds(Random.Range(this.player.playerStats.attack_speed.min, this.player.playerStats.attack_speed.max));
			}
		}
		
		this.onLose_AttackGame();
	}

	/// <summary>
	/// Noise of radius ATTACK_NOISE_RANGE is made first. When stamina is skipped or changeStamina
	/// succeeds, damage is a random attack_power times attack_assassinationMultiplier times
	/// powerModifier. A killing hit drops the index from the alive list and wins once the list is
	/// empty; a non-killing hit plays the Hit reaction on the target. If changeStamina returns
	/// false, the swing counts as a miss, which loses at once.
	/// </summary>
	public override void hitEnemy(int enemyID, float powerModifier, bool useStamina)
	{
		Mathematica.MakeNoiseCenter(this.player.playerActions.playerTransform.position, ATTACK_NOISE_RANGE);

		if(useStamina == false || this.player.playerStats.changeStamina(this.player.playerStats.stamina_perAttack) == true)
		{
			Mathematica.MakeNoiseCenter(this.player.playerActions.playerTransform.position, 1.5f);

			this.player.StartCoroutine(this.activeObject_enemy[enemyID].UseAttackEffect(0.22f));
			if(this.activeObject_enemy[enemyID].enemyStats.hitMe(Random.Range(this.player.playerStats.attack_power.min, this.player.playerStats.attack_power.max) * this.player.playerStats.attack_assassinationMultiplier * powerModifier) == true)
			{
				this.player.playerActions.PlaySingleAnimation("Attack" + Random.Range(1, 4), 0.4f);

				this.activeObject_enemyAlive.Remove(enemyID);
				if(this.activeObject_enemyAlive.Count == 0)
				{
					this.onWin_AttackGame();
				}
			}
			else
			{
				this.player.playerActions.PlaySingleAnimation_withTarget("Attack" + Random.Range(1, 4), 0.4f, 0.1f, this.activeObject_enemy[enemyID], "Hit", 0.4f);
				MasterAudio.PlaySound("Sword 1", 0.7f, 1f, 0f, null, false);
			}
		}
		else
		{
			this.player.SendSearchMessage(this.player.translator.systemWords[9], Vector3.zero);
			this.missEnemy(enemyID);
		}
	}

	public override void missEnemy(int enemyID)
	{
		this.currentMissCount++;
		if(this.currentMissCount >= MAX_MISS_COUNT)
		{
			this.onLose_AttackGame();
		}
	}

	/// <summary>
	/// End_AttackGame gets false, so the camera stays moved in and the interface stays hidden for
	/// the normal attack game spawned just before.
	/// </summary>
	public override void onLose_AttackGame()
	{
		this.player.SendInfoMessage(this.player.translator.systemWords[8], false);
		this.StartNormalAttackGame();
		this.End_AttackGame(false);
	}
	
	public override void onWin_AttackGame()
	{
		this.player.SendInfoMessage(this.player.translator.systemWords[3], false);
		this.player.levelManager.enemiesContainer.EndCombat();
		this.player.currentAttackGame = null;
		this.End_AttackGame(true);
	}

	/// <summary>
	/// Turns the player and the first listed enemy toward each other, then creates the player's
	/// attack game targeting the first alive enemy and adds the other alive enemies to it. Noise is
	/// made only around that first alive enemy, and every alive enemy's icon turns red.
	/// </summary>
	protected void StartNormalAttackGame()
	{
		GameObject enemyObject = this.activeObject_enemy[0].enemyGO;
		iTween.LookTo(this.player.gameObject, enemyObject.transform.position, 0.4f);
		iTween.LookTo(enemyObject, this.player.playerActions.playerTransform.position, 0.4f);

		GameObject playerAttackGame = Instantiate(this.player.playerAttack.attackGame, Vector3.zero, Quaternion.identity) as GameObject;
		MiniGame_Attack_core coreScript = playerAttackGame.GetComponent<MiniGame_Attack_core>();
		
		coreScript.player = this.player;
		coreScript.activeObject = this.activeObject_enemy[this.activeObject_enemyAlive[0]];
		
		coreScript.PrepareGame(false, 0f);
		
		for(int i = 0; i < this.activeObject_enemyAlive.Count; i++)
		{
			if(i > 0)
			{
				coreScript.AddEnemy(this.activeObject_enemy[this.activeObject_enemyAlive[i]]);
			}
			else
			{
				Mathematica.MakeNoiseCenter(this.activeObject_enemy[this.activeObject_enemyAlive[i]].enemyTransform.position, 3f);
			}
			this.activeObject_enemy[this.activeObject_enemyAlive[i]].myIcon_renderer.color = Color.red;
		}

		this.player.currentAttackGame = coreScript;
	}

	protected override void End_AttackGame(bool useCameraAnimation = true)
	{
		if(useCameraAnimation == true)
		{
			this.player.playerInterface.systemInterface.SetActive(true);
			
			iTween.MoveBy(this.player.mainCamera_GO, iTween.Hash("z", -CAMERA_MOVE_DISTANCE, "time", CAMERA_MOVE_SPEED, "oncompletetarget", this.player.playerGameObject, "oncomplete", "HideWeapons"));
			if(this.player.isTutorialEnabled == true)
			{
				this.player.levelManager.tutorial.Invoke("ResumeCurrentBoard", TUTORIAL_SHOWTIME_WHEN_CAMERA_MOVING);
			}
		}

		this.player.StartCoroutine(this.player.RestorePlayerInterface());

		this.StopAllCoroutines();
		this.closeGame(useCameraAnimation);
	}

	public override void StartGame()
	{
		this.gameIsAlreadyStarted = true;
		
		this.player.playerInterface.systemInterface.SetActive(false);
		
		StartCoroutine(this.attackEnemy());
	}
}
