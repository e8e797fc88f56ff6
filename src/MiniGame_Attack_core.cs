/*
 * Runs a timed combat minigame between the player and one or more enemies. PrepareGame caches the
 * spawn bounds and registers activeObject as an enemy. StartGame then runs one coroutine for the
 * player's strikes and one per enemy for that enemy's strikes; each round spawns a button at a
 * random point in the bounds. The buttons report back through hitEnemy, missEnemy, hitPlayer and
 * missPlayer, which all share activeObject_enemy, indexed by enemy ID, and
 * activeObject_enemyAlive, whose emptying triggers onWin_AttackGame. A critical bar, filled by
 * buttons through IncreaseCriticalBar, is spent by UseCritical on the living enemies.
 * End_AttackGame restores the camera and interface, stops this component's coroutines and closes
 * the game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using DarkTonic.MasterAudio;

             public class MiniGame_Attack_core : MiniGame_core
{
    /// <summary>
    /// Percent chance per roll in attackEnemy of opening a special-skill button: Random.Range(0,
    /// 100) succeeds on values 0 to 6.
    /// </summary>
    protected const int CHANCE_FOR_SPECIALTYPE_ATTACK = 7;

    /// <summary>
    /// The camera moves forward by this distance over this many seconds in PrepareGame and back by
    /// the same amount in End_AttackGame, so it returns to where it started only while both uses
    /// share these values.
    /// </summary>
    [HideInInspector]
    public const float CAMERA_MOVE_DISTANCE = 3.0f; // 3f
    [HideInInspector]
    public const float CAMERA_MOVE_SPEED = 2.0f; // 2f

    /// <summary>
    /// Delay in seconds before the tutorial resumes once the camera starts moving back.
    /// </summary>
    protected const float TUTORIAL_SHOWTIME_WHEN_CAMERA_MOVING = 1.0f;

    /// <summary>
    /// Fill level on the 0-to-1 bar at which the critical skill button shows; it is also the amount
    /// UseCritical spends.
    /// </summary>
    protected const float SPECIAL_ATTACK_BAR_TO_SKILL = 0.8f;

    /// <summary>
    /// When true, the critical bar methods do nothing and AddEnemy starts no attack loop for the
    /// new enemy. Awake sets it to false.
    /// </summary>
    public bool isAssasinationGame;
    protected bool gameIsAlreadyStarted;

    [HideInInspector]
    public GameObject myGameObject;
    public GameObject canvasObject;
    [HideInInspector]
    public Transform _tGameCanvas;
    protected MiniGame_Attack_canvas gameCanvas;

    public GameObject normalAttackObject;
    public GameObject normalDefenseObject;
    public GameObject fakeDefenseObject;

    /// <summary>
    /// Not a true rectangle. x and width are the lowest and highest spawn x, and y and height are
    /// the highest and lowest spawn y; see GetCanvasSize.
    /// </summary>
    [HideInInspector]
    public Rect _rCanvasSize;

    /// <summary>
    /// Target fill; Update eases the visible bar toward it.
    /// </summary>
    protected float specialAttackBar_Current = 0f;
    public GameObject specialAttackBar_SkillButton;
    public UnityEngine.UI.Image specialAttackBar_Object;

    /// <summary>
    /// Delay stored by PrepareGame. StartGame uses it, and so does every restart through
    /// ResumePlayerAttack.
    /// </summary>
    protected float startOffsetTime = 0f;
    /// <summary>
    /// All enemies in this fight. This class only appends to it, so an enemy's index is the ID
    /// passed to buttons and hit methods. The hit methods check for null entries.
    /// </summary>
    [HideInInspector]
    public List<ActiveObject_enemy> activeObject_enemy = new List<ActiveObject_enemy>();
    /// <summary>
    /// IDs of enemies still counted as alive; each path that empties it calls onWin_AttackGame.
    /// </summary>
    protected List<int> activeObject_enemyAlive = new List<int>();
    /// <summary>
    /// True while an attackEnemy loop runs, so ResumePlayerAttack never starts a second one.
    /// </summary>
    protected bool playerIsInFight = false;

    /// <summary>
    /// Indexed by special skill ID. Awake sizes it to the player's special skill prefabs, and the
    /// counters below clear entries.
    /// </summary>
    [HideInInspector]
    public bool[] specialActivated;
    /// <summary>
    /// While set, attackEnemy makes no new special rolls.
    /// </summary>
    [HideInInspector]
    public bool anySpecialActivated;

    /// <summary>
    /// Highest alive count reached in AddEnemy, checked for the achievement on win.
    /// </summary>
    protected int maxEnemyListSize;

    /// <summary>
    /// The bar colour runs from this orange to the dark red below as the fill goes from 0 to 1.
    /// </summary>
    protected Color specialAttack_colorStart = new Color(1f, 0.6509804f, 0f, 1f);
    protected Color specialAttack_colorEnd = new Color(0.7176471f, 0f, 0f, 1f);
    
    /// <summary>
    /// When player is unset it is found by the Player tag. Awake then clears all special flags,
    /// starts combat on the enemies container and empties the bar before any game starts.
    /// </summary>
    void Awake()
    {
        isAssasinationGame = false;        
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        }

        player.playerInterface.searchText_GO.SetActive(false);

        specialActivated = new bool[player.playerStats.specialSkillPrefabs.Length];
        for (int i = 0; i < specialActivated.Length; i++)
        {
            specialActivated[i] = false;
        }

        _tGameCanvas = canvasObject.transform;
        gameCanvas = canvasObject.GetComponent<MiniGame_Attack_canvas>();

        player.levelManager.enemiesContainer.StartCombat();

        SetCriticalBar(0f);

        player.playerInterface.ChangeMusicPlaylist(1);
    }

    /// <summary>
    /// Eases the fill toward its target with SmoothStep at t = 20 × deltaTime, about 0.33 at 60
    /// fps, so each frame covers a large share of the gap. The colour is recomputed from the new
    /// fill.
    /// </summary>
    void Update()
    {
        if (!isAssasinationGame)
        {
            if (specialAttackBar_Object.fillAmount != specialAttackBar_Current)
            {
                specialAttackBar_Object.fillAmount = Mathf.SmoothStep(specialAttackBar_Object.fillAmount, specialAttackBar_Current, 20f * Time.deltaTime);
                specialAttackBar_Object.color = Color.Lerp(specialAttack_colorStart, specialAttack_colorEnd, specialAttackBar_Object.fillAmount);
            }
        }
    }

    /// <summary>
    /// Must run before StartGame: it caches myGameObject, which GetCanvasSize reads, and registers
    /// activeObject under the next free enemy ID.
    /// </summary>
    public override void PrepareGame(bool useCameraAnimation = true, float startOffset = 0f)
    {
        startOffsetTime = startOffset;

        player.actualMiniGame = this;

        player.playerInterface.ClearActiveObject();
        player.ClearInfoMessage();

        myGameObject = gameObject;

        GetCanvasSize();
      
        activeObject_enemy.Add((ActiveObject_enemy)activeObject);
        activeObject_enemyAlive.Add(activeObject_enemy.Count - 1);
      
        // przesuwanie kamery
        if (useCameraAnimation)
            iTween.MoveBy(player.mainCamera_GO, new Vector3(0, 0, CAMERA_MOVE_DISTANCE), CAMERA_MOVE_SPEED);

        // pokaz bron
        player.ShowWeapons();
    }

    public void AddEnemy(ActiveObject_enemy enemy)
    {
        activeObject_enemy.Add(enemy);
        activeObject_enemyAlive.Add(activeObject_enemy.Count - 1);

        if (!isAssasinationGame)
        {
            if (gameIsAlreadyStarted)
                StartCoroutine(attackPlayer(activeObject_enemy.Count - 1));
        }

        if (activeObject_enemyAlive.Count > maxEnemyListSize)
            maxEnemyListSize = activeObject_enemyAlive.Count;
    }

    /// <summary>
    /// Builds spawn bounds that keep a normal attack button's centre half a button from each edge
    /// of this object's area, with the vertical limits pulled in further by player._rButtonMenu's
    /// height. Example: a 100×100 button, an 800×600 area and a 50-high menu give x 50, y -100,
    /// width 750, height -500. Callers then draw x from 50 to 750 and y from -500 to -100.
    /// </summary>
    protected void GetCanvasSize()
    {
        RectTransform canvasRect = normalAttackObject.GetComponent<RectTransform>();
        float xMin = canvasRect.sizeDelta.x / 2;
        float yMin = canvasRect.sizeDelta.y / 2;

        canvasRect = myGameObject.GetComponent<RectTransform>();
        float xMax = canvasRect.sizeDelta.x;
        float yMax = canvasRect.sizeDelta.y;

        _rCanvasSize = new Rect(xMin, -yMin - player._rButtonMenu.height, xMax - xMin, -yMax + yMin + player._rButtonMenu.height);
        canvasRect = null;
    }

    /// <summary>
    /// Called by name through Invoke from attackPlayer, so renaming it stops the restart. The flag
    /// keeps a second player loop from starting.
    /// </summary>
    protected void ResumePlayerAttack()
    {
        if (!playerIsInFight)
            StartCoroutine(attackEnemy(startOffsetTime));
    }

    #region Attack random enemy by player
    /// <summary>
    /// The player's strike loop. Each round it picks a random living enemy, may roll special
    /// skills, spawns a normal attack button for that enemy, then waits a random attack_speed
    /// interval. The loop ends when its pick is destroyed or dead.
    /// </summary>
    protected virtual IEnumerator attackEnemy(float startOffset = 0f)
    {
        playerIsInFight = true;

        if (startOffset > 0f)
            yield return new WaitForSeconds(startOffset);

        while (true)
        {
            // -1 marks that no enemy was picked.
            int choosenEnemyID = -1;

            bool enemyCantBeAttacked = false;
            if (activeObject_enemyAlive.Count > 0)
            {
                choosenEnemyID = activeObject_enemyAlive[Random.Range(0, activeObject_enemyAlive.Count)];
            }
            
            // If the pick can't be attacked and others are alive, the first attackable living
            // enemy in list order is used instead. Otherwise this round only waits.
            if (choosenEnemyID >= 0 && !activeObject_enemy[choosenEnemyID].canBeAttacked)
            {
                enemyCantBeAttacked = true;
                if (activeObject_enemyAlive.Count > 1)
                {
                    choosenEnemyID = -1;
                    for (int i = 0; i < activeObject_enemyAlive.Count; i++)
                    {
                        if (activeObject_enemy[activeObject_enemyAlive[i]] != null && activeObject_enemy[activeObject_enemyAlive[i]].canBeAttacked)
                        {
                            choosenEnemyID = activeObject_enemyAlive[i];
                            enemyCantBeAttacked = false;
                            break;
                        }
                    }
                }
                else
                {
                    choosenEnemyID = -1;
                }
            }

            if (!enemyCantBeAttacked)
            {
                // A destroyed or dead pick is pruned and ends this loop; attackPlayer loops
                // restart it through ResumePlayerAttack after their next wait.
                if (activeObject_enemy[choosenEnemyID] == null || activeObject_enemy[choosenEnemyID].enemyStats.isDead)
                {
                    activeObject_enemyAlive.Remove(choosenEnemyID);
                    if (activeObject_enemyAlive.Count == 0)
                        onWin_AttackGame();

                    playerIsInFight = false;
                    yield break;
                }

                bool usedSpecialSkill = false;

                // The loop makes one 7% roll per owned special skill and does not stop after a
                // success, so one round can open more than one special button.
                if (!anySpecialActivated)
                {
                    for (int i = 0; i < player.playerStats.specialSkills.Count; i++)
                    {

                        if (Random.Range(0, 100) < CHANCE_FOR_SPECIALTYPE_ATTACK)
                        {
                            int skillID = Random.Range(0, player.playerStats.specialSkills.Count);
                            usedSpecialSkill = true;

                            // The chosen skill's specialID selects its flag in specialActivated.
                            specialActivated[player.playerStats.specialSkills[skillID].specialID] = true;
                            anySpecialActivated = true;
                            player.playerStats.specialSkills[skillID].CreateSpecialButton(this, choosenEnemyID, _rCanvasSize);
                        }
                    }
                }

                // The button goes behind the existing canvas children, at a random point inside
                // the spawn bounds, and lasts a random time from the player's attack_duration
                // range.
                GameObject newObject = (GameObject)GameObject.Instantiate(normalAttackObject, Vector3.zero, Quaternion.identity);
                Transform myButtonTransform = newObject.transform;
                myButtonTransform.SetParent(_tGameCanvas);
                myButtonTransform.SetAsFirstSibling();

                MiniGame_Attack_attackButton attackButton = newObject.GetComponent<MiniGame_Attack_attackButton>();
                attackButton.PrepareButton(this, choosenEnemyID, Random.Range(_rCanvasSize.x, _rCanvasSize.width), Random.Range(_rCanvasSize.height, _rCanvasSize.y), 
                    Random.Range(player.playerStats.attack_duration.min, player.playerStats.attack_duration.max));

                // Under Enrage the wait between strikes is multiplied by ENRAGE_VALUE.
                if (specialActivated[SpecialSkill.SPECIAL_ID_ENRAGE])
                    yield return new WaitForSeconds(Random.Range(player.playerStats.attack_speed.min, player.playerStats.attack_speed.max) * SpecialSkill.ENRAGE_VALUE);
                else
                    yield return new WaitForSeconds(Random.Range(player.playerStats.attack_speed.min, player.playerStats.attack_speed.max));

            }
            else
            {
                // An unattackable target still costs a full wait before the loop tries again.
                if (specialActivated[SpecialSkill.SPECIAL_ID_ENRAGE])
                    yield return new WaitForSeconds(Random.Range(player.playerStats.attack_speed.min, player.playerStats.attack_speed.max) * SpecialSkill.ENRAGE_VALUE);
                else
                    yield return new WaitForSeconds(Random.Range(player.playerStats.attack_speed.min, player.playerStats.attack_speed.max));
            }
        }
    }

    /// <summary>
    /// Resolves a player strike on one enemy. A destroyed or dead target is only pruned, which may
    /// end the game as a win.
    /// </summary>
    public virtual void hitEnemy(int enemyID, float powerModifier, bool useStamina)
    {
        if (activeObject_enemy[enemyID] == null)
        {
            activeObject_enemyAlive.Remove(enemyID);
            if (activeObject_enemyAlive.Count == 0)
                onWin_AttackGame();

            return;
        }

        if (activeObject_enemy[enemyID].enemyStats.isDead)
        {
            activeObject_enemyAlive.Remove(enemyID);
            if (activeObject_enemyAlive.Count == 0)
                onWin_AttackGame();

            return;
        }

        // Under Enrage a strike costs a tenth, e.g. stamina_perAttack 20 costs 2.
        float neededStaminaPoints = player.playerStats.stamina_perAttack;

        if (specialActivated[SpecialSkill.SPECIAL_ID_ENRAGE])
            neededStaminaPoints *= 0.1f;

        // With useStamina false the check short-circuits, so the strike lands without any stamina
        // check or cost.
        if (!useStamina || player.playerStats.changeStamina(neededStaminaPoints))
        {
            player.StartCoroutine(activeObject_enemy[enemyID].UseAttackEffect(0.22f));

            player.playerActions.playerTransform.LookAt(activeObject_enemy[enemyID].enemyTransform.position, Vector3.up);

            // Damage is a random roll in attack_power times powerModifier. A true result from
            // hitMe is treated as the kill and prunes the ID.
            if (activeObject_enemy[enemyID].enemyStats.hitMe(Random.Range(player.playerStats.attack_power.min, player.playerStats.attack_power.max) * powerModifier))
            {
                // Random.Range(1, 4) on ints gives 1 to 3, choosing Attack1 to Attack3.
                player.playerActions.PlaySingleAnimation("Attack" + Random.Range(1, 4), 0.4f);
                activeObject_enemyAlive.Remove(enemyID);
                if (activeObject_enemyAlive.Count == 0)
                    onWin_AttackGame();
            }
            else
            {
                player.playerActions.PlaySingleAnimation_withTarget("Attack" + Random.Range(1, 4), 0.4f, 0.1f, activeObject_enemy[enemyID], "Hit", 0.4f);
                MasterAudio.PlaySound("Sword 1", 0.7f);
            }
        }
        else
        {
            // Without enough stamina the player gets a message and the strike becomes a miss
            // through missEnemy, which is empty here.
            player.SendSearchMessage(player.translator.systemWords[9], Vector3.zero);
            missEnemy(enemyID);
        }
    } 

    /// <summary>
    /// Empty hook so subclasses can react to a missed or unaffordable strike.
    /// </summary>
    public virtual void missEnemy(int enemyID)
    {
    }
    #endregion

    #region Attack player by random enemy
    /// <summary>
    /// One enemy's strike loop. It waits, restarts the player's loop if that loop ended, then
    /// spawns this enemy's attack button unless Terror is active. It ends when the enemy is
    /// destroyed or dead.
    /// </summary>
    protected IEnumerator attackPlayer(int choosenEnemyID, float startOffset = 0f)
    {
        bool isFirstRun = true;

        if (startOffset > 0f)
            yield return new WaitForSeconds(startOffset);

        while (true)
        {
            if (isFirstRun)
            {
                isFirstRun = false;

                // A start offset has already delayed the first round, so the random wait from 0 to
                // max applies only when there was none.
                if (startOffset == 0f)
                    yield return new WaitForSeconds(Random.Range(0f, activeObject_enemy[choosenEnemyID].enemyStats.attackSpeed.max));
            }
            else
            {
                yield return new WaitForSeconds(Random.Range(activeObject_enemy[choosenEnemyID].enemyStats.attackSpeed.min, activeObject_enemy[choosenEnemyID].enemyStats.attackSpeed.max));
                // After each later wait the player's loop is restarted if it ended, for example
                // after pruning a dead target.
                if (!playerIsInFight)
                {
                    Invoke("ResumePlayerAttack", 0.1f);
                }
            }

            if (activeObject_enemy[choosenEnemyID] == null)
            {
                activeObject_enemyAlive.Remove(choosenEnemyID);
                if (activeObject_enemyAlive.Count == 0)
                    onWin_AttackGame();
                
                break;
            }

            if (activeObject_enemy[choosenEnemyID].enemyStats.isDead)
            {
                activeObject_enemyAlive.Remove(choosenEnemyID);
                if (activeObject_enemyAlive.Count == 0)
                    onWin_AttackGame();

                break;
            }

            // Terror suppresses this enemy's button, but the loop keeps its timing.
            if (!specialActivated[SpecialSkill.SPECIAL_ID_TERROR])
            {
                activeObject_enemy[choosenEnemyID].TryInstantiateAttackButton(this, choosenEnemyID, Random.Range(_rCanvasSize.x, _rCanvasSize.width), Random.Range(_rCanvasSize.height, _rCanvasSize.y));
            }
        }
    }

    /// <summary>
    /// Makes noise at the player first, even when the enemy turns out to be gone.
    /// </summary>
    public virtual void hitPlayer(int enemyID, float hitModifier = 0f)
    {
        Mathematica.MakeNoiseCenter(player.playerActions.playerTransform.position, 3f);

        if (activeObject_enemy[enemyID] == null)
        {
            activeObject_enemyAlive.Remove(enemyID);
            if (activeObject_enemyAlive.Count == 0)
                onWin_AttackGame();

            return;
        }

        if (activeObject_enemy[enemyID].enemyStats.isDead)
        {
            activeObject_enemyAlive.Remove(enemyID);
            if (activeObject_enemyAlive.Count == 0)
                onWin_AttackGame();

            return;
        }

        float hitPower = (Random.Range(activeObject_enemy[enemyID].enemyStats.attackPower.min, activeObject_enemy[enemyID].enemyStats.attackPower.max));

        // A modifier of 0 or less leaves the roll unscaled; boss02's 2.5 turns a roll of 8 into
        // 20.
        if (hitModifier > 0f)
            hitPower *= hitModifier;

        player.playerStats.MakeDamage(hitPower);

        activeObject_enemy[enemyID].PlayFullAttackAnimation(this);
    }

    /// <summary>
    /// Handles a blocked enemy attack; noise is made before the enemy checks.
    /// </summary>
    public virtual void missPlayer(int enemyID)
    {
        Mathematica.MakeNoiseCenter(player.playerActions.playerTransform.position, 3f);

        if (activeObject_enemy[enemyID] == null)
        {
            activeObject_enemyAlive.Remove(enemyID);
            if (activeObject_enemyAlive.Count == 0)
                onWin_AttackGame();

            return;
        }

        if (activeObject_enemy[enemyID].enemyStats.isDead)
        {
            activeObject_enemyAlive.Remove(enemyID);
            if (activeObject_enemyAlive.Count == 0)
                onWin_AttackGame();

            return;
        }

        // The block costs stamina_perDefense. If the player can't pay, they get a message, but the
        // miss animation below still plays.
        if (!player.playerStats.changeStamina(player.playerStats.stamina_perDefense))
            player.SendSearchMessage(player.translator.systemWords[9], Vector3.zero);

        activeObject_enemy[enemyID].PlayFullMissAttackAnimation();
    }
    #endregion

    #region End game
    /// <summary>
    /// Unlike a win, this shows no message and does not call EndCombat on the enemies container.
    /// </summary>
    public virtual void onLose_AttackGame()
    {        
        player.currentAttackGame = null;
        End_AttackGame(true);
    }

    /// <summary>
    /// Achievement 5 unlocks on level 4 when maxEnemyListSize reached 4 or more.
    /// </summary>
    public virtual void onWin_AttackGame()
    {
        if (player.levelManager.levelID == 4 && !player.playerAchievements.LookIfDone(5))
        {
            if (maxEnemyListSize >= 4)
                player.playerAchievements.UnlockAchievement(5);
        }

        player.SendInfoMessage(player.translator.systemWords[3], false);

        player.levelManager.enemiesContainer.EndCombat();

        player.currentAttackGame = null;
        End_AttackGame(true);
    }

    protected virtual void End_AttackGame(bool useCameraAnimation = true)
    {
        player.playerInterface.ChangeMusicPlaylist(0);

        if (useCameraAnimation)
        {
            player.playerInterface.systemInterface.SetActive(true);
            // When the camera finishes moving back, iTween calls HideWeapons by name on the
            // player's object.
            iTween.MoveBy(player.mainCamera_GO, iTween.Hash("z", -(CAMERA_MOVE_DISTANCE), "time", CAMERA_MOVE_SPEED,
                "oncompletetarget", player.playerGameObject, "oncomplete", "HideWeapons"));

            // The tutorial resumes after the delay, while the camera is still moving.
            if (player.isTutorialEnabled)
                player.levelManager.tutorial.Invoke("ResumeCurrentBoard", TUTORIAL_SHOWTIME_WHEN_CAMERA_MOVING);
        }

        player.StartCoroutine(player.RestorePlayerInterface());

        // This stops only coroutines started on this component, such as the attack loops. Those
        // started through player.StartCoroutine keep running.
        StopAllCoroutines();
        closeGame();
    }

    #endregion
    /// <summary>
    /// Enemies registered so far get their loops here. The flag is set first, so enemies added
    /// later get theirs from AddEnemy.
    /// </summary>
    public override void StartGame()
    {
        // Game has been started - start attacking
        gameIsAlreadyStarted = true;

        player.playerInterface.systemInterface.SetActive(false);

        StartCoroutine(attackEnemy(startOffsetTime));

        for (int i = 0; i < activeObject_enemy.Count; i++)
        {
            StartCoroutine(attackPlayer(i, startOffsetTime));
        }
    }

    #region Critical attack
    /// <summary>
    /// Sets the fill instantly, without easing, and shows or hides the skill button by the
    /// threshold.
    /// </summary>
    public void SetCriticalBar(float value)
    {
        if (!isAssasinationGame)
        {
            specialAttackBar_Current = value;
            specialAttackBar_Object.fillAmount = specialAttackBar_Current;
            specialAttackBar_Object.color = Color.Lerp(specialAttack_colorStart, specialAttack_colorEnd, specialAttackBar_Object.fillAmount);

            if (specialAttackBar_Current >= SPECIAL_ATTACK_BAR_TO_SKILL)
            {
                specialAttackBar_SkillButton.SetActive(true);
            }
            else
            {
                specialAttackBar_SkillButton.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Adds to the target, capped at 1, and leaves the visible change to Update. It can only show
    /// the button, never hide it; e.g. 0.75 + 0.1 gives 0.85 and reveals it.
    /// </summary>
    public void IncreaseCriticalBar(float value)
    {
        if (!isAssasinationGame)
        {
            specialAttackBar_Current += value;

            if (specialAttackBar_Current > 1f)
                specialAttackBar_Current = 1f;

            if (specialAttackBar_Current >= SPECIAL_ATTACK_BAR_TO_SKILL && !specialAttackBar_SkillButton.activeSelf)
            {
                specialAttackBar_SkillButton.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Spends one threshold's worth of bar and hits every living enemy once.
    /// </summary>
    public void UseCritical()
    {
        if (!isAssasinationGame)
        {
            if (specialAttackBar_Current >= SPECIAL_ATTACK_BAR_TO_SKILL)
            {
                // From a full bar of 1, 0.2 remains, which is below the threshold, so the button
                // hides.
                specialAttackBar_Current -= SPECIAL_ATTACK_BAR_TO_SKILL;

                if (specialAttackBar_Current < SPECIAL_ATTACK_BAR_TO_SKILL)
                {
                    specialAttackBar_SkillButton.SetActive(false);
                }

                player.playerActions.PlaySingleAnimation("Attack4", 0.4f);
                MasterAudio.PlaySound("Sword 1", 0.7f);

                int i = 0;
                // Damage is split across at most three enemies. With five alive the divisor is 3,
                // so a roll of 16 gives 16 × 1.75 / 3 ≈ 9.33 to each; with none alive the divisor
                // stays 1.
                float enemyIDListCorrectedDuringHits = activeObject_enemyAlive.Count;

                if (enemyIDListCorrectedDuringHits < 1f)
                    enemyIDListCorrectedDuringHits = 1f;
                else if (enemyIDListCorrectedDuringHits > 3f)
                    enemyIDListCorrectedDuringHits = 3f;

                float hitPowerPart = (Random.Range(player.playerStats.attack_power.min, player.playerStats.attack_power.max) * 1.75f) / enemyIDListCorrectedDuringHits;
                
                // i advances only when an enemy survives, because each removal shifts the next ID
                // into slot i.
                while (i < activeObject_enemyAlive.Count)
                {
                    int enemyID = activeObject_enemyAlive[i];
                    if (activeObject_enemy[enemyID] == null)
                    {
                        activeObject_enemyAlive.RemoveAt(i);
                        if (activeObject_enemyAlive.Count == 0)
                            onWin_AttackGame();
                    }
                    else
                    {
                        if (activeObject_enemy[enemyID].enemyStats.isDead)
                        {
                            activeObject_enemyAlive.RemoveAt(i);
                            if (activeObject_enemyAlive.Count == 0)
                                onWin_AttackGame();
                        }
                        else
                        {
                            // Every enemy takes the same hitPowerPart rather than a fresh roll.
                            player.StartCoroutine(activeObject_enemy[enemyID].UseAttackEffect(0.22f));

                            if (activeObject_enemy[enemyID].enemyStats.hitMe(hitPowerPart))
                            {
                                activeObject_enemyAlive.RemoveAt(i);
                                if (activeObject_enemyAlive.Count == 0)
                                    onWin_AttackGame();
                            }
                            else
                            {
                                i++;
                            }
                        }
                    }
                }
            }
        }
    }

    #region Special attacks
    /// <summary>
    /// After ENRAGE_DURATION the Enrage flag is cleared and anySpecialActivated reset, which lets
    /// attackEnemy roll specials again.
    /// </summary>
    public IEnumerator EnrageCounter()
    {
        yield return new WaitForSeconds(SpecialSkill.ENRAGE_DURATION);

        specialActivated[SpecialSkill.SPECIAL_ID_ENRAGE] = false;

        anySpecialActivated = false;
    }

    /// <summary>
    /// Same as EnrageCounter, but for Terror with TERROR_DURATION, which lets enemies spawn attack
    /// buttons again.
    /// </summary>
    public IEnumerator TerrorCounter()
    {
        yield return new WaitForSeconds(SpecialSkill.TERROR_DURATION);

        specialActivated[SpecialSkill.SPECIAL_ID_TERROR] = false;

        anySpecialActivated = false;
    }
    #endregion
    #endregion
}
