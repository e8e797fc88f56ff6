/*
 * NPC the player talks to. Update keeps a talk sign over it while it is visible. StartTalking
 * either starts a minigame or succeeds at once, and afterSucces marks a correct talk and shows a
 * random answer image on the level canvas. alreadyTalk blocks further talks and hides the sign,
 * while alreadyTalkCorrect makes later talks replay the correct answer without experience.
 */
using UnityEngine;

public class ActiveObject_npc : ActiveObject
{
	protected Transform myTransform;
	public Renderer myRenderer;

	public Sprite myMiniature;

	protected SpecialLevelCanvas specialCanvas;
	
	[HideInInspector]
	public string[] correctAnswer;
	[HideInInspector]
	public string[] wrongAnswer;

	[HideInInspector]
	public bool alreadyTalk;
	protected bool alreadyTalkCorrect;

	//dla talkSign
	public TalkSign_NPC signObject;

	//minigry
	public GameObject[] activeGames;
	/// <summary>
	/// int.MaxValue means no minigame has been chosen yet; once picked, the same index is reused on
	/// every later attempt.
	/// </summary>
	protected int lastActiveGame = int.MaxValue;


	void Awake()
	{
		myTransform = gameObject.transform;

		// Needs an object tagged SpecialLevelCanvas in the scene when this wakes.
		specialCanvas = GameObject.FindGameObjectWithTag("SpecialLevelCanvas").GetComponent<SpecialLevelCanvas>();
	}

	void Update()
	{
		if(!alreadyTalk && signObject != null && myRenderer.isVisible)
		{
			if(!signObject.myGO.activeSelf)
				signObject.myGO.SetActive(true);

			if(player == null)
				TryToFindPlayer();
			
			Vector3 position = player.mainCamera.WorldToScreenPoint(myTransform.position + new Vector3(0, 1.25f, 0));
			
			// Scales screen pixels to canvas units, e.g. x 960 on a 1920-wide screen with a canvas
			// width of 800 gives 400.
			position.Set(position.x / Screen.width * specialCanvas.canvasSizeDelta.x, position.y / Screen.height * specialCanvas.canvasSizeDelta.y, 0);
			
			signObject.myTransform.position = position;
		}
		else if(signObject != null && signObject.myGO.activeSelf)
			signObject.myGO.SetActive(false);
	}

	public override void UseAttack(bool useAssassinationAnyway = false)
	{
		player.SendSearchMessage(player.translator.searchWords[63], Vector3.zero);
	}

	public override void StartTalking()
	{
		// A null correctAnswer means this NPC only ever gives a wrong answer.
		if(correctAnswer != null)
		{
			if(alreadyTalkCorrect)
				ShowCorrectMessage(false);
			else if(!alreadyTalk)
			{
				if(activeGames.Length > 0)
				{
					player.StopEnemies();
					
					//światło na kamerę z minigry
					player.gameCamera.gameObject.SetActive(true);
					player.gameCamera.enabled = true;
					player.playerInterface.turnOffInterface();
					
					if(lastActiveGame == int.MaxValue)
						lastActiveGame = Random.Range(0, activeGames.Length);
					
					MiniGame_core myNewGame = ((GameObject)Instantiate(activeGames[lastActiveGame], new Vector3(0, 50, 0), Quaternion.identity)).GetComponent<MiniGame_core>();
					
					myNewGame.player = player;
					myNewGame.activeObject = this;
					myNewGame.PrepareGame(true, 0);
				}
				else
					afterSucces(true);
			}
			else
				ShowWrongMessage();
		}
		else
			ShowWrongMessage();

		//wyłącza talksign
		if(signObject)
			signObject.myGO.SetActive(false);
	}

	public override void afterSucces(bool useFullScript)
	{
		if(useFullScript)
		{
			alreadyTalkCorrect = true;
			// Passing true grants experience only on the first correct talk; replays from
			// StartTalking pass false.
			ShowCorrectMessage(true);
		}
	}

	public virtual void ShowWrongMessage() //virtul do npc finish
	{
		alreadyTalk = true;
		player.SendSearchMessage(wrongAnswer[Random.Range(0, wrongAnswer.Length)], myTransform.position + new Vector3(0, 1.25f, 0));
	}

	protected void ShowCorrectMessage(bool addExperience)
	{
		// An empty correctAnswer array falls back to the wrong-message path.
		if(correctAnswer.Length > 0)
		{
			alreadyTalk = true;

			if(addExperience)
				PlayerGainExperience(true);

			specialCanvas.OpenImage(myMiniature, correctAnswer[UnityEngine.Random.Range(0, correctAnswer.Length)]);
		}
		else
			ShowWrongMessage();
	}
}
