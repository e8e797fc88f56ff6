/*
 * Intro canvas of an attack mini-game: Start shows the translated description picked by
 * messageIdentifier and copies the core's RectTransform size. StartMiniGame starts the core and
 * hides the description, and HideCanvas sets the Animator's isHiding flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniGame_Attack_canvas : MonoBehaviour
{
	public Text gameDescription;
	public MiniGame_Attack_core coreScript;
	
	protected Animator myAnimator;
	public int messageIdentifier = 0;

	void Start()
	{
		GameObject _thisGameObject = this.gameObject;
		this.myAnimator = _thisGameObject.GetComponent<Animator>();
		this.gameDescription.text = this.coreScript.player.translator.systemWords[this.messageIdentifier];
		
		RectTransform _tThisCanvas = _thisGameObject.GetComponent<RectTransform>();
		RectTransform _tCoreScriptTransform = this.coreScript.gameObject.GetComponent<RectTransform>();
		_tThisCanvas.sizeDelta = _tCoreScriptTransform.sizeDelta;
	}
	
	public void StartMiniGame()
	{
		this.coreScript.StartGame();
		this.gameDescription.gameObject.SetActive(false);
	}

	public void HideCanvas()
	{
		this.myAnimator.SetBool("isHiding", true);
	}
}
