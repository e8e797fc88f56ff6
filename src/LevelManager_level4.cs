/*
 * Runs a level that opens with a camera-and-jump intro and then asks the player to kill ten
 * enemies before a boss summon and its tutorial appear. On a fresh start the player camera is
 * turned off, combat is started and an iTween event plays. endStartCameraMoving_0 and
 * endStartJumping are the intro's public steps, and endStartJumping's tween ends by calling
 * afterCompleteStartingAnimation, which restores time scale, camera and interface. A resume from a
 * saved state skips the intro by calling afterCompleteStartingAnimation directly. The NPCs get a
 * first dialog set in Awake and a second one through SetSecondNPCDialogs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelManager_level4 : LevelManager
{

    /// <summary>
    /// Index into objectives.objectives of the kill quest; enemiesToKill counts down from
    /// MAX_ENEMIES_TO_KILL.
    /// </summary>
    protected const int KILL_ENEMY_QUESTID = 0;
    protected const float STARTING_ANIMATION_TIME = 8f;
    protected const int MAX_ENEMIES_TO_KILL = 10;

    public GameObject startingContainer;
    protected bool isStartingAnimation_Online;
    public GameObject startingCamera;
    public iTweenEvent eventPoint;

    public JumpPoint jumpPoint;

    public SummoningContainer bossSummon;

    public ActiveObject_npc[] npcs;

    public GameObject arrowToDestroy;

    public SpecialLevelCanvas_level4 specialCanvas;

    protected int enemiesToKill = MAX_ENEMIES_TO_KILL;

    void Awake()
    {
        AwakeFunc();

        string[] correct = null;
        string[] wrong = null;

        // The true flag asks for the first dialog set and SetSecondNPCDialogs passes false; every
        // NPC is given the same two array references.
        player.translator.GetNpc_Dialogs_level4(ref correct, ref wrong, true);

        for (int a = 0; a < npcs.Length; a++)
        {
            //Set up the first talk
            npcs[a].alreadyTalk = false;
            npcs[a].correctAnswer = correct;
            npcs[a].wrongAnswer = wrong;
        }
    }

    public void SetSecondNPCDialogs()
    {
        string[] correct = null;
        string[] wrong = null;

        player.translator.GetNpc_Dialogs_level4(ref correct, ref wrong, false);

        for (int a = 0; a < npcs.Length; a++)
        {
            // alreadyTalk is cleared again, putting the NPCs back in the state Awake left them in,
            // now with the second dialogs.
            npcs[a].alreadyTalk = false;
            npcs[a].correctAnswer = correct;
            npcs[a].wrongAnswer = wrong;
        }
    }

    public override void OnAwakeLevelWithoutLoadingState()
    {
        levelStartedTime = Time.realtimeSinceStartup;
        PlayerPrefsElite.SetFloat("SA_LevelStartTime", levelStartedTime);

        PlayerPrefsElite.SetInt("SA_AchievementStore_" + 6, 0);

        //Turn off the player's camera
        player.mainCamera.enabled = false;

        //Start this special combat state
        enemiesContainer.StartCombat();

        isStartingAnimation_Online = true;

        eventPoint.Play();
    }

    public override void OnAwakeLevelWithLoadingState()
    {
        //Check if there is a start level
        if (PlayerPrefs.HasKey("SA_LevelStartTime") && PlayerPrefsElite.VerifyFloat("SA_LevelStartTime", 0))
        {
            // The saved start time is reused only when the key exists and PlayerPrefsElite
            // verifies it; otherwise the clock restarts now and that time is saved.
            levelStartedTime = PlayerPrefs.GetFloat("SA_LevelStartTime", Time.realtimeSinceStartup);
        }
        else
        {
            levelStartedTime = Time.realtimeSinceStartup;
            PlayerPrefsElite.SetFloat("SA_LevelStartTime", levelStartedTime);
        }

        //Force to disable the starting animation
        afterCompleteStartingAnimation();
    }

    //The player should start to jump right now
    public void endStartCameraMoving_0()
    {
        player.playerActions.JumpCharacter(jumpPoint);
    }

    public void endStartJumping()
    {
        player.playerActions.StopJumping(true);
        player.playerActions.UpdateCameraPosition(false);

        //Move to the player's current position
        iTween.MoveTo(startingCamera, iTween.Hash(
            iT.MoveTo.position, player._tMainCamera,
            iT.MoveTo.time, 2f,
            iT.MoveTo.oncompletetarget, gameObject,
            iT.MoveTo.oncomplete, "afterCompleteStartingAnimation"
        )
            );
        // The rotation runs in parallel over the same 2 seconds and has no completion callback.
        iTween.RotateTo(startingCamera, iTween.Hash(
            iT.RotateTo.rotation, player._tMainCamera,
            iT.RotateTo.time, 2f
        )
            );
    }

    public void afterCompleteStartingAnimation()
    {
        //Turn on the timer
        Time.timeScale = 1f;

        //Stopping the special combat
        enemiesContainer.EndCombat();

        //Re-turn on
        player.mainCamera.enabled = true;
        player.playerInterface.turnOnWholeInterface();

        isStartingAnimation_Online = false;
        Destroy(startingContainer);

        StartCoroutine(ShowQuestMessage());
    }

    public override void OnEnemyDestroy(bool useFullScript)
    {
        base.OnEnemyDestroy(useFullScript);

        //Decrease the values, but don't do anything because the summoner still online
        enemiesToKill--;

        // Example: after the 3rd kill enemiesToKill is 7 and "3/10" is shown; the 10th kill brings
        // it to 0 and completes the quest once, later kills go negative but isDone blocks a
        // repeat. With useFullScript false the quest is still completed but no summon, tutorial or
        // message follows.
        if (enemiesToKill <= 0 && !objectives.objectives[KILL_ENEMY_QUESTID].isDone)
        {
            doneObjective(KILL_ENEMY_QUESTID);

            if (useFullScript)
            {
                bossSummon.SummonMinions();

                StartCoroutine(OpenBossTutorial());
            }
        }
        else if (useFullScript && enemiesToKill > 0)
        {
            player.SendInfoMessage((MAX_ENEMIES_TO_KILL - enemiesToKill) + "/" + MAX_ENEMIES_TO_KILL, true);
        }
    }

    protected IEnumerator OpenBossTutorial()
    {
        // The boss tutorial opens 1.5 seconds after the minions are summoned.
        yield return new WaitForSeconds(1.5f);

        specialCanvas.OpenBoss_Tutorial();
    }

    // Use this for initialization
    void Start()
    {
        StartFunc();
    }

    // Update is called once per frame
    void Update()
    {
        LevelManager_UpdateFunc();

        // While the intro runs, a pause freezes time and the interface is hidden every frame it
        // reappears; afterCompleteStartingAnimation sets the time scale back to 1.
        if (isStartingAnimation_Online)
        {
            //Stopping the game
            if (player.isPaused)
            {
                Time.timeScale = 0f;
            }

            if (player.playerInterface.mainInterfaceContainer.gameObject.activeSelf)
            {
                player.playerInterface.turnOffWholeInterface();
            }
        }
    }

    public override void OnLevelDestroy()
    {
        base.OnLevelDestroy();
        Destroy(arrowToDestroy);
    }

    public override bool ExtraCanMakeAction()
    {
        // Returns true only while the intro is running.
        return isStartingAnimation_Online;
    }
}
