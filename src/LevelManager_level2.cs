/*
 * Level manager with a tip interface EI and a rotation hint. EI is shown at Start and hidden when
 * the inventory opens a sub-window through HideExtraInterface. It is shown again 300 seconds
 * later, until TurnOffNoteTip stops this. Two images fade in and out in an endless loop, and
 * clicks inside a screen rectangle near _tButton count as allowed actions while EI is active.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager_level2 : LevelManager {

	protected const float TIME_TO_SHOW_INTERFACE = 300f;

	public GameObject EI;
	protected bool EI_isActive;
	protected float EI_timer;
	public RectTransform _tButton;

	public Image outsideImage;
	protected Color outsideColor;
	public Image insideImage;
	protected Color insideColor;

	public GameObject RotationInfo;
	public Text RotationDesc_title;
	public Text RotationDesc_text;
	
	protected bool TipsTurnedOn = true;
	
	protected Rect _rButtonTip = new Rect();
	
	/// <summary>
	/// Unity calls this Awake instead of the base one, so it runs the shared AwakeFunc itself.
	/// </summary>
	void Awake()
	{
		AwakeFunc();
	}

	void Start()
	{
		ShowExtraInterface();
		// buttonCorner is the bottom-left corner of the button in screen space. tipSize is the side
		// of a square tip area anchored to the top-right corner of the screen.
		Vector2 buttonCorner = new Vector2(_tButton.position.x,_tButton.position.y) - new Vector2(_tButton.sizeDelta.x * _tButton.lossyScale.x,_tButton.sizeDelta.y * _tButton.lossyScale.y) * 0.5f;
		float tipSize = Screen.height * 0.95f - buttonCorner.y + _tButton.sizeDelta.y * _tButton.lossyScale.y;
		// Input.mousePosition has its origin at the bottom left, so the rect is placed with its
		// top-right corner at the screen corner. For example, a screen height of 1000, a button
		// corner at y 900 and a scaled height of 60 give tipSize 110 and a rect starting at (width
		// - 110, 890).
		_rButtonTip = new Rect(Screen.width - tipSize,Screen.height - tipSize,tipSize,tipSize);
		outsideColor = outsideImage.color;
		insideColor = insideImage.color;
		hideAlpha();

		RotationInfo.SetActive(false);

		StartFunc();
	}
	
	void Update () 
	{
		LevelManager_UpdateFunc();
		if(TipsTurnedOn)
		{
			if(!EI_isActive)
			{
				// Counts down only while the interface is hidden. HideExtraInterface set it to
				// 300.
				EI_timer -= Time.deltaTime;
				if(EI_timer <= 0)
				{
					ShowExtraInterface();
				}
			}
			else
			{
				// Only the GameObject is hidden here. EI_isActive stays true, so the countdown
				// does not restart and ExtraCanMakeAction still checks the rect.
				if(player.isPaused || player.actualMiniGame || player.currentAttackGame)
				{
					if(EI.activeSelf)
					{
						EI.SetActive(false);
					}
				}
				else
				{
					if(!EI.activeSelf)
					{
						EI.SetActive(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// showAlpha and hideAlpha start each other on completion, giving an endless one-second fade in
	/// and out. ignoretimescale makes it independent of Time.timeScale. iTween calls changeAlpha by
	/// name, so renaming it stops the fade.
	/// </summary>
	public void showAlpha() {
		outsideColor.a = 0f;
		outsideImage.color = outsideColor;
		insideColor.a = 0f;
		insideImage.color = insideColor;
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f,"onupdatetarget",gameObject,"onupdate", "changeAlpha", "time",1f,"oncompletetarget",gameObject,"oncomplete", "hideAlpha","ignoretimescale",true));
	}
	
	public void hideAlpha() {
		outsideColor.a = 1f;
		outsideImage.color = outsideColor;
		insideColor.a = 1f;
		insideImage.color = insideColor;
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f,"onupdatetarget",gameObject,"onupdate", "changeAlpha", "time",1f,"oncompletetarget",gameObject,"oncomplete", "showAlpha","ignoretimescale",true));
	}
	
	protected void changeAlpha(float value) {
		outsideColor.a = value;
		outsideImage.color = outsideColor;
		insideColor.a = value;
		insideImage.color = insideColor;
	}
	
	
	public override bool ExtraCanMakeAction()
	{
		if(EI_isActive)
		{
			if(_rButtonTip.Contains(Input.mousePosition))
			{
				return true;
			}
		}
		return false;
	}
	
	public override void ShowExtraInterface()
	{
		EI.SetActive(true);
		EI_isActive = true;
	}
	
	public override void HideExtraInterface()
	{
		EI.SetActive(false);
		EI_isActive = false;
		EI_timer = TIME_TO_SHOW_INTERFACE;
	}

	/// <summary>
	/// Opening sub-window 1 goes through InventoryContainer.OpenSubWindow, which calls
	/// HideExtraInterface and so restarts the 300-second timer.
	/// </summary>
	public void ShowTip()
	{
		player.playerMenu.OpenWindow_Inventory();
		player.levelManager.inventory.OpenSubWindow(1);
	}
	
	public void TurnOffNoteTip()
	{
		TipsTurnedOn = false;
		HideExtraInterface();
	}

	public override void TranslateExtraInterface()
	{
		RotationDesc_title.text = player.translator.extraLevelDescriptions[0];
		RotationDesc_text.text = player.translator.extraLevelDescriptions[1];
	}
	
	/// <summary>
	/// Replaces the base resume: windows close and RotationInfo stays up until SkipRotateTip
	/// resumes the game.
	/// </summary>
	public override void ResumeGame_withExtraFunc()
	{
		player.playerMenu.turnOffAllWindows();
		RotationInfo.SetActive(true);
		player.onChangeResolution();
	}

	public void SkipRotateTip()
	{
		RotationInfo.SetActive(false);
		player.playerMenu.ResumeGame();
	}

}
