/*
 * Drives level 8's closing dialogue and its two scripted endings. The finish NPC conversation
 * advances through currentDialogID: 0 and 1 show lines, 2 offers two answers, and 3 follows the
 * second answer. A separate Cedrik talk uses CEDRIK_TALK_ID. Both endings fly specialCamera from
 * the main camera's pose to specialCameraTarget over two seconds, after which iTween calls an
 * EndSequence method that walks the player to playerEndTarget, unlocks an achievement and
 * completes objective 0 once the player stops moving. The first answer's ending also kills Cedrik
 * on the way.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;

public class SpecialLevelCanvas_level8 : SpecialLevelCanvas
{
	[HideInInspector]
	public const int CEDRIK_TALK_ID = 20;

	public LevelManager_level8 levelManager = null;
	public Sprite assassinSprite;
	public ActiveObject_npcFinish_Level8 finishNPC;
	public ActiveObject_npcCedrik_Level8 cedrikNPC;
	public GameObject answerWindow;

	public Text answer1Text;
	public Text answer2Text;
	public Image answerImage;

	/// <summary>
	/// CloseImage branches on this value. Steps 0, 1 and 3 and CEDRIK_TALK_ID have close actions,
	/// and step 2 stays set while the answer window waits for ChooseAnswer.
	/// </summary>
	protected int currentDialogID;


	public GameObject specialCamera;
	public Transform specialCameraTarget;
	public Transform playerEndTarget;
	public Transform playerAttackTarget;
	public Collider cedrikCollider;
	public Transform _tCedrik;
	public Animator cedrikAnimator;

	protected override void onAwakeFunc()
	{
		base.onAwakeFunc();
		
		StartCoroutine(this.RecalculateCanvas());
		
		this.correctWindow.SetActive(false);
		this.answerWindow.SetActive(false);

		this.specialCamera.SetActive(false);
	}

	/// <summary>
	/// After a 0.1 s wait, stores the RectTransform size scaled by localScale; for example, 800 by
	/// 600 at scale 0.5 gives 400 by 300.
	/// </summary>
	protected IEnumerator RecalculateCanvas()
	{
		yield return new WaitForSeconds(0.1f);
		
		RectTransform _tSpecialCanvas = this.gameObject.GetComponent<RectTransform>();
		this.canvasSizeDelta.Set(_tSpecialCanvas.sizeDelta.x * _tSpecialCanvas.localScale.x, _tSpecialCanvas.sizeDelta.y * _tSpecialCanvas.localScale.y);
	}

	/// <summary>
	/// Answer IDs other than 0 and CEDRIK_TALK_ID do nothing.
	/// </summary>
	public void OpenCorrectAnswer(int answerID)
	{
		switch(answerID)
		{
			case 0:
				this.OpenImage(this.assassinSprite, this.finishNPC.correctAnswer[0]);
				this.currentDialogID = 0;
				break;
			case CEDRIK_TALK_ID:
				this.OpenImage(this.cedrikNPC.myMiniature, this.cedrikNPC.correctAnswer[0]);
				this.currentDialogID = CEDRIK_TALK_ID;
				break;
		}
	}
	
	/// <summary>
	/// Answer 0 closes both windows, calls PauseMenu_Button if paused and starts the ending through
	/// EndSequence_2_1. Answer 1 shows the fifth finish line and sets step 3, and closing that step
	/// starts the ending through EndSequence_1_1.
	/// </summary>
	public void ChooseAnswer(int answerID)
	{
		switch(answerID)
		{
			case 0:
				this.correctWindow.SetActive(false);
				this.answerWindow.SetActive(false);
				if(this.levelManager.player.isPaused == true)
				{
					this.levelManager.player.PauseMenu_Button(false);
				}
				
				// The main camera stays off until the EndSequence coroutine sees the player stop
				// moving.
				this.player.mainCamera.enabled = false;
				if(this.player.playerInterface.mainInterfaceContainer.gameObject.activeSelf == true)
				{
					this.player.playerInterface.turnOffWholeInterface();
				}
				
				this.specialCamera.SetActive(true);
				// Copying the main camera's position and rotation makes the flight start from the
				// view the player had.
				this.specialCamera.transform.position = this.player._tMainCamera.position;
				this.specialCamera.transform.rotation = this.player._tMainCamera.rotation;
				iTween.MoveTo(this.specialCamera, iTween.Hash("position", this.specialCameraTarget.position,
				                                               "time", 2f,
				                                               "easetype", iTween.EaseType.linear));
				// The target Transform itself is passed as the rotation. iTween calls the
				// completion method on this object by name, so renaming EndSequence_2_1 breaks the
				// ending.
				iTween.RotateTo(this.specialCamera, iTween.Hash("rotation", this.specialCameraTarget,
				                                                 "time", 2f,
				                                                 "oncompletetarget", this.gameObject,
				                                                 "oncomplete", "EndSequence_2_1"));
				break;
			case 1:
				this.answerWindow.SetActive(false);
				
				this.OpenImage(this.assassinSprite, this.finishNPC.correctAnswer[4]);
				this.currentDialogID = 3;
				break;
		}
	}

	public override void OpenImage(Sprite npcSprite, string questText)
	{
		this.correctImage.sprite = npcSprite;
		this.correctText.text = questText;
		this.correctWindow.SetActive(true);
		if(this.levelManager.player.isPaused == false)
		{
			this.levelManager.player.PauseMenu_Button(false);
			this.levelManager.player.playerMenu.turnOffAllWindows();
		}
	}
	
	public void OpenAnswerImage(Sprite npcSprite, string answer1, string answer2)
	{
		this.answerImage.sprite = npcSprite;
		this.answer1Text.text = answer1;
		this.answer2Text.text = answer2;
		this.answerWindow.SetActive(true);
		if(this.levelManager.player.isPaused == false)
		{
			this.levelManager.player.PauseMenu_Button(false);
			this.levelManager.player.playerMenu.turnOffAllWindows();
		}
	}

	public override void CloseImage()
	{
		switch(currentDialogID)
		{
			case 0:
				this.OpenImage(this.finishNPC.myMiniature, this.finishNPC.correctAnswer[1]);
				this.currentDialogID = 1;
				break;
			case 1:
				this.correctWindow.SetActive(false);
				
				this.OpenAnswerImage(this.assassinSprite, this.finishNPC.correctAnswer[2], this.finishNPC.correctAnswer[3]);
				this.currentDialogID = 2;
				break;
			// Reached after answer 1; the same camera flight as answer 0, but it finishes in
			// EndSequence_1_1.
			case 3:
				this.correctWindow.SetActive(false);
				this.answerWindow.SetActive(false);
				if(this.levelManager.player.isPaused == true)
				{
					this.levelManager.player.PauseMenu_Button(false);
				}
				
				this.player.mainCamera.enabled = false;
				if(this.player.playerInterface.mainInterfaceContainer.gameObject.activeSelf == true)
				{
					this.player.playerInterface.turnOffWholeInterface();
				}
				
				this.specialCamera.SetActive(true);
				this.specialCamera.transform.position = this.player._tMainCamera.position;
				this.specialCamera.transform.rotation = this.player._tMainCamera.rotation;
				iTween.MoveTo(this.specialCamera, iTween.Hash("position", this.specialCameraTarget.position,
				                                               "time", 2f,
				                                               "easetype", iTween.EaseType.linear));
				iTween.RotateTo(this.specialCamera, iTween.Hash("rotation", this.specialCameraTarget,
				                                                 "time", 2f,
				                                                 "oncompletetarget", this.gameObject,
				                                                 "oncomplete", "EndSequence_1_1"));
				break;
			case CEDRIK_TALK_ID:
				this.correctWindow.SetActive(false);
				
				if(this.levelManager.player.isPaused == true)
				{
					this.levelManager.player.PauseMenu_Button(false);
				}
				break;
		}
	}

	protected void EndSequence_1_1()
	{
		// As a trigger, Cedrik's collider no longer blocks the player's walk to the target.
		this.cedrikCollider.isTrigger = true;
		this.player.playerActions.MoveCharacter(this.playerEndTarget.position);
		this.player.playerInterface.activeObject_lastFinish = null;
		
		StartCoroutine(this.EndSequence_1_2());
	}

	protected IEnumerator EndSequence_1_2()
	{
		this.player.playerAchievements.UnlockAchievement(PlayerAchievements.AID_10_ANGEL_OF_MERCY);
		
		// Polls once per frame until the move started in EndSequence_1_1 finishes.
		while(this.player.playerActions.isMoving == true)
		{
			yield return null;
		}
		
		this.player.mainCamera.enabled = true;
		
		this.levelManager.doneObjective(0);
	}

	protected void EndSequence_2_1()
	{
		this.cedrikCollider.isTrigger = true;
		this.player.playerActions.MoveCharacter(this.playerAttackTarget.position);
		this.player.playerInterface.activeObject_lastFinish = null;
		
		StartCoroutine(this.EndSequence_2_2());
	}

	protected IEnumerator EndSequence_2_2()
	{
		while(this.player.playerActions.isMoving == true)
		{
			yield return null;
		}

		// Weapons are shown only for the strike and hidden again before the walk out.
		for(int i = 0; i < this.player.weapons.Length; i++)
		{
			this.player.weapons[i].SetActive(true);
		}
		
		this.player.playerActions.playerTransform.LookAt(this._tCedrik.position, Vector3.up);
		MasterAudio.PlaySound("Sword 1", 0.7f, 1f, 0f, null, false);
		// isAnimating stays false from the strike until the player is sent to playerEndTarget.
		this.player.playerActions.playerAnimator.SetBool("isAnimating", false);
		this.player.playerActions.playerAnimator.Play("Attack1");

		// Cedrik's death animation, sound and effect follow the swing by 0.3 s, and the walk away
		// starts 0.5 s after that.
		yield return new WaitForSeconds(0.3f);

		this.cedrikAnimator.SetBool("isDead", true);
		this.cedrikAnimator.Play("Die1");
		MasterAudio.PlaySound("Male Voice A 3 (death)", 0.75f, 1f, 0f, null, false);
		ActiveObject.player.playerEffects.OnDeath(this._tCedrik.position);

		yield return new WaitForSeconds(0.5f);
		
		this.player.playerActions.playerAnimator.SetBool("isAnimating", true);
		this.player.playerActions.MoveCharacter(this.playerEndTarget.position);
		this.player.playerInterface.activeObject_lastFinish = null;

		for(int i = 0; i < this.player.weapons.Length; i++)
		{
			this.player.weapons[i].SetActive(false);
		}

		this.player.playerAchievements.UnlockAchievement(PlayerAchievements.AID_11_ANGEL_OF_DEATH);
		
		while(this.player.playerActions.isMoving == true)
		{
			yield return null;
		}
		
		this.player.mainCamera.enabled = true;

		this.levelManager.doneObjective(0);
	}
}
