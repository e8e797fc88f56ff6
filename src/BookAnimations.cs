/*
 * Drives the book menu's page objects: TurnOffAllObjects hides every page and caches each page's
 * Animation component, and the Play methods run the show or hide clip on one page by index and
 * show or hide the intro caption. TurnOffAllObjects must run before either Play method, because it
 * is what allocates and fills pagesAnimations.
 */
using UnityEngine;
using UnityEngine.UI;

public class BookAnimations : MonoBehaviour {

	public MainMenu mainMenu;
	public GameObject[] pagesObjects;
	public Animation[] pagesAnimations;
	public MegaBookBuilder megaBook;
	public Text introText;
	protected GameObject introTextObject;

	private void Awake () {
		introTextObject = introText.gameObject;
		introTextObject.SetActive(false);
	}

	public void TurnOffAllObjects ()
	{
		// Rebuilt to the same length as pagesObjects; a null page leaves a null slot, which both
		// Play methods skip.
		pagesAnimations = new Animation[pagesObjects.Length];

		for(int i=0; i< pagesObjects.Length; ++i)
		{
			if(pagesObjects[i] != null)
			{
				pagesObjects[i].SetActive(false);
				pagesAnimations[i] = pagesObjects[i].GetComponent<Animation>();
			}
		}
	}

	public void TurnOffOneObject(int pageID)
	{
		if(pagesObjects[pageID] != null)
		{
			pagesObjects[pageID].SetActive(false);
		}
	}

	public void PlayShowAnimation(int animationID)
	{
		if(pagesAnimations[animationID] != null)
		{
			// Stopping first halts any clip already running on this page before the new one
			// starts.
			pagesAnimations[animationID].Stop ();
			pagesAnimations[animationID].Play("bookObjectShow");

		}

		string introTxt = mainMenu.player.translator.GetIntroDescriptions(animationID);

		// An empty translation leaves the caption hidden and its text unchanged.
		if(introTxt != string.Empty)
		{
			introText.text = mainMenu.player.translator.GetIntroDescriptions(animationID); 
			// Deactivating before activating makes the caption go through disable and enable again
			// even when it was already showing.
			introTextObject.SetActive(false);
			introTextObject.SetActive(true);
		}
	}

	public void PlayHideAnimation(int animationID)
	{
		if(pagesAnimations[animationID] != null)
		{
			pagesAnimations[animationID].Stop ();
			pagesAnimations[animationID].Play("bookObjectHide");
		}

		introTextObject.SetActive(false);
	}
}
