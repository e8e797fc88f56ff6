using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using BehaviorDesigner.Runtime;
using DarkTonic.MasterAudio;

/// <summary>
/// Clickable enemy that starts assassination or attack minigames and handles death, noise alerts
/// and its sight cone.
/// </summary>
public class ActiveObject_enemy : ActiveObject {
	[HideInInspector]
	public Color FIGHT_COLOR = new Color(1,0,0,1);
	[HideInInspector]
	public const float YELL_DISTANCE = 3f;
	[HideInInspector]
	public const float ATTACKNOISE_DISTANCE = 1.5f;

	/// <summary>
	/// Obiekt wroga na scenie - jego GO, ktory sie rusza
	/// </summary>
	public GameObject enemyGO;
	[HideInInspector]
	public Transform enemyTransform;
	/// <summary>
	/// Obiekt z ikonka wroga na scenie.
	/// </summary>
	public GameObject enemyIcon;
	/// <summary>
	/// True - wrog zostanie zniszczony po paru sekundach od smierci.
	/// </summary>
	public bool shouldDespawnAfterDeath;
	[HideInInspector]
	public Animator enemyAnimator;
	protected NavMeshAgent enemyMeshAgent;
	[HideInInspector]
	public bool isAttacking;
	[HideInInspector]
	public BehaviorTree behaviorTree;
	/// <summary>
	/// Statystyki wroga jak hp, cios, podatnosc na obrone itp.
	/// </summary>
	public EnemyStats enemyStats;
	/// <summary>
	/// Odleglosc na jaka wrog moze cos wykryc.
	/// </summary>
	public BehaviorDesigner.Runtime.SharedFloat sightDistance;
	/// <summary>
	/// Pole widzenia wroga.
	/// </summary>
	public BehaviorDesigner.Runtime.SharedFloat fieldOfView;
	/// <summary>
	/// GO canvasu wroga na rozne rzeczy.
	/// </summary>
	public GameObject enemyCanvas;
	/// <summary>
	/// Obiekt widoku na canvas, mowiacy jakie pole skanuje wrog.
	/// </summary>
	public Image sightImage;
	[HideInInspector]
	public float collisionTimer;
	/// <summary>
	/// Gameobject, ktory kolizuje z wrogiem.
	/// </summary>
	protected GameObject collisionObject;
	[HideInInspector]
	public SpriteRenderer myIcon_renderer;
	[HideInInspector]
	public bool isHitByThrowable;
	/// <summary>
	/// Poziom czujnosci wroga na halas.
	/// </summary>
	public float noiseWatchLevel;
	/// <summary>
	/// Zmiana czujnosci wroga przy halasie.
	/// </summary>
	public float noiseWatchChange;
	[HideInInspector]
	public bool isGoingToNoise;
	[HideInInspector]
	public Vector3 noiseCenter;
	/// <summary>
	/// Waypointy wroga.
	/// </summary>
	public EnemyWaypoint[] waypoints;
	[HideInInspector]
	public bool canBeAttacked = true;
	/// <summary>
	/// Id podlevelu na jakim jest wrog.
	/// </summary>
	public int subLevelID;
	/// <summary>
	/// Polaczeni przeciwnicy, w przypadku walki ida do miejsca walki.
	/// </summary>
	public ActiveObject_enemy[] connectedEnemies;
	/// <summary>
	/// True - wrog ma specjalne zachowanie po trafieniu.
	/// </summary>
	[HideInInspector]
	public bool hasSpecialAfterHit;

	
	void Awake()
	{
		// Set again here in case the serialized value is false.
		canBeAttacked = true;
		myIcon_renderer = enemyIcon.GetComponent<SpriteRenderer>();
		enemyTransform = enemyGO.transform;
		enemyMeshAgent = enemyGO.GetComponent<NavMeshAgent>();
		enemyAnimator = enemyGO.GetComponent<Animator>();

		// onAwake runs before the behaviour tree is set up, and the sight values are sent into the
		// tree when it exists.
		enemyStats.onAwake(this);
		SetBehaviourTree();

		// Ustawiamy swoje pole widzenia promien, wielkosc i miejsce wskazywania.
		if(sightImage)
		{
			RectTransform sightRect = sightImage.GetComponent<RectTransform>();
			// The field of view sets both the rotation of the cone and its fill; for example 90
			// degrees gives fill 0.5, and 180 or more gives the full circle.
			float sightRotation = fieldOfView.Value;
			sightRect.localRotation = Quaternion.Euler(new Vector3(0,0, sightRotation));
			sightRotation = sightRotation / 360 * 2;
			if(sightRotation > 1)
				sightRotation = 1;
			sightImage.fillAmount = sightRotation;
			// The sight image is four times the sight distance on each side; a distance of 5 gives
			// 20 by 20.
			sightRotation = sightDistance.Value * 4;
			sightRect.sizeDelta = new Vector2(sightRotation, sightRotation);
		}
	}

	protected void SetBehaviourTree()
	{
		behaviorTree = enemyGO.GetComponent<BehaviorTree>();
		if(behaviorTree)
		{
			behaviorTree.SetVariable("sightDistance", sightDistance);
			behaviorTree.SetVariable("fieldOfView", fieldOfView);
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		// The timer measures how long the enemy has touched the same object, and a new object
		// starts it again.
		collisionTimer = 0;
	}
	
	void OnCollisionStay(Collision collision)
	{
		if(collision.gameObject != collisionObject)
		{
			collisionObject = collision.gameObject;
			collisionTimer = 0;
		}
		collisionTimer += Time.deltaTime;
	}

	void OnMouseDown() {
		if(player == null)
			player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

		if(player.CanMakeAction(true))
		{
			if(player.playerInterface.activeObject!=null)
			{
				player.playerInterface.ClearActiveObject();
			}
			player.playerInterface.SetActiveObject(this);
		}
	}
	
	void OnMouseUp()
	{
		if(player.CanMakeAction(true))
		{
			player.playerInterface.FinishActiveObject();
		}
	}

	/// <summary>
	/// Uzycie obiketu na przeciwniku. Uzycie obiektu na przeciwniku zawsze startuje walke.
	/// </summary>
	public override void UseAction()
	{
		UseAttack();
	}

	/// <summary>
	/// Uzycie obiketu na przeciwniku.
	/// </summary>
	/// <param name="useAssassinationAnyway">True - uzyj zabojstwa nawet gdy wrog juz walczy.</param>
	public override void UseAttack(bool useAssassinationAnyway = false)
	{
		if(player == null)
			player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

		// Does nothing when either side is already dead.
		if(!enemyStats.isDead && !player.playerStats.isDead)
		{
			// Stop agenta
			if(enemyMeshAgent)
			{
				// Turning the agent off and on again after Stop drops its current path.
				enemyMeshAgent.Stop();
				enemyMeshAgent.enabled = false;
				enemyMeshAgent.enabled = true;
			}
			enemyAnimator.SetFloat("speed", 0f);

			//Zmiana kamery
			player.gameCamera.gameObject.SetActive(true);
			player.gameCamera.enabled = true;
			
			// Niszczymy drzewo zachowan
			if(behaviorTree)
				Destroy(behaviorTree);

			// Connected enemies that are free head toward the player's current position.
			for(int i = 0; i < connectedEnemies.Length; i++)
			{
				if(connectedEnemies[i] && !connectedEnemies[i].enemyStats.isDead && !connectedEnemies[i].isAttacking
				   && !connectedEnemies[i].isHitByThrowable && !connectedEnemies[i].isGoingToNoise)
				{
					connectedEnemies[i].GoToNoiseCenter(player.playerActions.playerTransform.position);
				}
			}

			if(useAssassinationAnyway)
				isAttacking = false;

			// An enemy that is not yet fighting, or a forced call, gets the assassination
			// minigame.
			if(!isAttacking || useAssassinationAnyway)
			{
				iTween.LookTo(player.gameObject, enemyGO.transform.position, 0.4f);
				MiniGame_Assasination_core miniGameScript = ((GameObject)Instantiate(player.playerAttack.assasinationGame, Vector3.zero, Quaternion.identity)).GetComponent<MiniGame_Assasination_core>();
				
				miniGameScript.player = player;
				miniGameScript.activeObject = this;
				miniGameScript.PrepareGame();
				player.currentAttackGame = miniGameScript;
			}
			else
			{
				// An enemy that is already fighting yells and joins the current attack game; if
				// that game is an assassination, it is lost.
				Mathematica.MakeNoiseCenter(enemyTransform.position, YELL_DISTANCE);
				bool shouldHavePlayerMiniGame = false;
				// A new attack minigame is made only when none is running.
				if(player.currentAttackGame == null)
					shouldHavePlayerMiniGame = true;
				else
				{
					player.currentAttackGame.AddEnemy(this);
					if(player.currentAttackGame.isAssasinationGame)
						player.currentAttackGame.onLose_AttackGame();
				}
				
				iTween.LookTo(enemyGO, player.playerActions.playerTransform.position, 0.4f);
				if(shouldHavePlayerMiniGame)
				{
					iTween.LookTo(player.gameObject, enemyGO.transform.position, 0.4f);
					MiniGame_Attack_core miniGameScript = ((GameObject)Instantiate(player.playerAttack.attackGame, Vector3.zero, Quaternion.identity)).GetComponent<MiniGame_Attack_core>();
					
					miniGameScript.player = player;
					miniGameScript.activeObject = this;
					miniGameScript.PrepareGame();
					player.currentAttackGame = miniGameScript;
				}
			}
		}
	}

	/// <summary>
	/// Smierc wroga: drop, informacja dla levelu i niszczenie zwlok.
	/// </summary>
	/// <param name="useFullScript">True - pelny skrypt z dropem.</param>
	public override void afterSucces(bool useFullScript)
	{
		// Drop
		if(useFullScript)
			Instantiate(player.droppableItem, enemyTransform.position, Quaternion.Euler(0, enemyTransform.rotation.eulerAngles.y, 0));

		// Niszczenie zwlok
		enemyStats.isDead = true;
		if(useFullScript)
			player.levelManager.OnEnemyDestroy(useFullScript);
		else
		{
			// Without the full script the cached player may be missing, so the level manager is
			// found by its tag.
			LevelManager levelManager = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<LevelManager>();
			levelManager.OnEnemyDestroy(useFullScript);
		}

		// All colliders are removed, so the body can no longer be clicked or collided with.
		Collider[] colliders = enemyGO.GetComponents<Collider>();
		for(int i = 0; i < colliders.Length; i++)
			Destroy(colliders[i]);
		if(shouldDespawnAfterDeath)
			Destroy(enemyGO, 10f);
		Destroy(enemyGO.GetComponent<Collider>());
		Destroy(enemyGO.GetComponent<NavMeshAgent>());
		Destroy(enemyIcon);
		// Removing this component ends all later clicks and actions on the enemy.
		Destroy(this);
	}

	/// <summary>
	/// Podejmuje akcje roznych animacji na wrogu.
	/// </summary>
	/// <param name="animationName">Nazwa animacji.</param>
	/// <param name="time">Czas trwania animacji.</param>
	public override void PlaySingleAnimation(string animationName, float time)
	{
		// isAnimating stays false until RestartIdleAnimation sets it back to true after the given
		// time.
		enemyAnimator.SetBool("isAnimating", false);
		StartCoroutine(RestartIdleAnimation(time) );
		enemyAnimator.Play(animationName);
	}

	/// <summary>
	/// Restartuje animacje wroga na idle.
	/// </summary>
	/// <returns>The idle animation.</returns>
	/// <param name="time">Czas po jakim wlaczyc.</param>
	protected override IEnumerator RestartIdleAnimation(float time)
	{
		yield return new WaitForSeconds(time);
		enemyAnimator.StopPlayback();
		enemyAnimator.SetBool("isAnimating", true);
	}

	/// <summary>
	/// Efekt ataku wroga po podanym czasie.
	/// </summary>
	/// <returns>The attack effect.</returns>
	/// <param name="time">Ile czekac.</param>
	public IEnumerator UseAttackEffect(float time)
	{
		yield return new WaitForSeconds(time);
		player.playerEffects.OnAttack(enemyTransform.position);
	}

	/// <summary>
	/// Gdy wrog zostanie trafiony np daggerem lub podobnie.
	/// </summary>
	/// <param name="isDagger">True - wrog trafiony daggerem.</param>
	public void HitByThrowable(bool isDagger)
	{
		isHitByThrowable = true;
	}

	/// <summary>
	/// Wysylamy wroga do punktu halasu.
	/// </summary>
	/// <param name="noiseCenter">Pozycja centrum halasu.</param>
	public void GoToNoiseCenter(Vector3 noiseCenter)
	{
		isGoingToNoise = true;
		this.noiseCenter = noiseCenter;

	}

	/// <summary>
	/// Wlaczamy interface przeciwnika
	/// </summary>
	public void turnOnEnemyCanvas()
	{
		if(!enemyStats.isDead && enemyCanvas)
			enemyCanvas.SetActive(true);
	}

	/// <summary>
	/// Wylaczamy canvas przeciwnika
	/// </summary>
	public void turnOffEnemyCanvas()
	{
		if(enemyCanvas)
			enemyCanvas.SetActive(false);
	}

	/// <summary>
	/// Sprawdza czy wrog sie rusza
	/// </summary>
	/// <returns><c>true</c>, if the enemy is moving, <c>false</c> otherwise.</returns>
	public bool isMeshAgentActive()
	{
		if(enemyMeshAgent)
			return enemyMeshAgent.velocity != Vector3.zero;
		return false;
	}

	/// <summary>
	/// Zatrzymuje wroga
	/// </summary>
	public void StopEnemy()
	{
		// Unlike UseAttack, this needs enemyMeshAgent to exist.
		enemyMeshAgent.Stop();
		enemyMeshAgent.enabled = false;
		enemyMeshAgent.enabled = true;
		enemyAnimator.SetFloat("speed", 0f);
	}

	/// <summary>
	/// Tworzy prawdziwy lub falszywy przycisk obrony przed atakiem przeciwnika.
	/// </summary>
	/// <param name="coreScript">Skrypt glowny.</param>
	/// <param name="fight_enemyID">ID wroga walczacego.</param>
	/// <param name="randomOX">Pozycja X atakow</param>
	/// <param name="randomOY">Pozycja y atakow</param>
	public virtual void TryInstantiateAttackButton(MiniGame_Attack_core coreScript, int fight_enemyID, float randomOX, float randomOY)
	{
		bool shouldInstantiateNormalDefense = true;
		if (enemyStats.fakeDefenseChance > 0)
		{
			// fakeDefenseChance is a percent from 0 to 100; for example at 25 about one button in
			// four is fake.
			if (Random.Range(0f, 100) <= enemyStats.fakeDefenseChance)
			{
				shouldInstantiateNormalDefense = false;
			}
		}
		if (shouldInstantiateNormalDefense)
		{
			GameObject defenseButton = (GameObject) Instantiate(coreScript.normalDefenseObject, Vector3.zero, Quaternion.identity);
			Transform buttonTransform = defenseButton.transform;
			buttonTransform.SetParent(coreScript._tGameCanvas);
			// Placed as first sibling, so it is drawn beneath the canvas elements already there.
			buttonTransform.SetAsFirstSibling();
			MiniGame_Attack_defenseButton buttonScript = defenseButton.GetComponent<MiniGame_Attack_defenseButton>();
			// The button's lifetime is the enemy attack duration range multiplied by the player's
			// defense multiplier; for example 1 to 2 seconds with a multiplier of 1.5 gives 1.5 to
			// 3.
			buttonScript.PrepareButton(coreScript, fight_enemyID, 
						Random.Range (coreScript._rCanvasSize.x, coreScript._rCanvasSize.width), 
						Random.Range (coreScript._rCanvasSize.height, coreScript._rCanvasSize.y), 
						Random.Range (enemyStats.attackDuration.min * player.playerStats.defense_DurationMultiplier, enemyStats.attackDuration.max * player.playerStats.defense_DurationMultiplier));

		}
		else
		{
			GameObject defenseButton = (GameObject) Instantiate(coreScript.fakeDefenseObject, Vector3.zero, Quaternion.identity);
			Transform buttonTransform = defenseButton.transform;
			buttonTransform.SetParent(coreScript._tGameCanvas);
			buttonTransform.SetAsFirstSibling();
			MiniGame_Attack_fakeDefenseButton buttonScript = defenseButton.GetComponent<MiniGame_Attack_fakeDefenseButton>();
			buttonScript.PrepareButton(coreScript, fight_enemyID, 
		         Random.Range (coreScript._rCanvasSize.x, coreScript._rCanvasSize.width), 
		         Random.Range (coreScript._rCanvasSize.height, coreScript._rCanvasSize.y), 
		         Random.Range (enemyStats.attackDuration.min * player.playerStats.defense_DurationMultiplier, enemyStats.attackDuration.max * player.playerStats.defense_DurationMultiplier));


		}
	}

	/// <summary>
	/// Wlacza pelna animacje ataku.
	/// </summary>
	/// <param name="coreScript">Core script.</param>
	public virtual void PlayFullAttackAnimation(MiniGame_Attack_core coreScript)
	{
		// Random.Range with integers excludes the maximum, so this picks Attack1, Attack2 or
		// Attack3.
		PlaySingleAnimation("Attack" + Random.Range(1,4), 0.4f);
		player.StartCoroutine(player.playerEffects.UseAttackEffect(0.22f));
		// Assumes the player's death was decided before this call, so on a fatal hit the game is
		// lost.
		if(player.playerStats.isDead)
		{
			coreScript.onLose_AttackGame();
			MasterAudio.PlaySound("Male Voice A 3 (death)", 0.7f);
		}
		else
			MasterAudio.PlaySound("Male Voice A 1 (attack)", 0.7f);
	}

	/// <summary>
	/// Pelna animacja ataku wroga gdy jest on nietrafiony.
	/// </summary>
	public virtual void PlayFullMissAttackAnimation()
	{
		player.playerActions.PlaySingleAnimation("Hit", 0.4f);
		PlaySingleAnimation("Attack" + Random.Range(1,4), 0.4f);
	}

	/// <summary>
	/// Wlaczamy efekty gdy wrog umrze.
	/// </summary>
	public virtual void PlayDeathEffects()
	{
		enemyAnimator.SetBool("isDead", true);
		enemyAnimator.Play("Die1");
		MasterAudio.PlaySound("Male Voice A 3 (death)", 0.75f);
		player.playerEffects.OnDeath(enemyTransform.position);
	}

	/// <summary>
	/// Specjalne zachowanie po trafieniu, do nadpisania w klasach dziedziczacych.
	/// </summary>
	public virtual void useSpecialAfterHit()	{	}
}
