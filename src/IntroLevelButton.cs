/*
 * Sets up a level-select button from saved progress. In Awake a level is unlocked if it is level 1
 * or the previous level has a positive stored experience. An unlocked button shows 0 to 3 stars
 * from the ratio of its own stored experience to mainMenu.levelMax_experience, and a locked one
 * shows the lock and disables its Button. GoToLevel records the level on mainMenu, then turns the
 * book to a page for levels 1 and 4 or starts any other level directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class IntroLevelButton : MonoBehaviour {

	public MainMenu mainMenu;

	public int levelID;

	public GameObject starsObject;
	
	public GameObject[] star;

	protected bool isUnlocked= false;

	public GameObject lockObject;

	// Use this for initialization
	void Awake () {
		if(levelID == 1 || PlayerPrefs.GetInt("SA_levelLastExp_"+(levelID-1), 0) > 0)
		{
			isUnlocked = true;
			starsObject.SetActive(true);
			lockObject.SetActive(false);
			// Example: 60 stored out of a maximum of 120 gives 0.5, so two stars; only an exact 1
			// gives three.
			float expRate = (float)PlayerPrefs.GetInt("SA_levelLastExp_" + levelID, 0) / mainMenu.levelMax_experience[levelID];

			if(expRate == 1)
			{
				star[0].SetActive(true);
				star[1].SetActive(true);
				star[2].SetActive(true);
			}
			else if(expRate >= 0.5f)
			{
				star[0].SetActive(true);
				star[1].SetActive(true);
				star[2].SetActive(false);
			}
			else if(expRate > 0)
			{
				star[0].SetActive(true);
				star[1].SetActive(false);
				star[2].SetActive(false);
			}
			else
			{
				star[0].SetActive(false);
				star[1].SetActive(false);
				star[2].SetActive(false);
			}
		}
		else
		{
			isUnlocked = false;
			starsObject.SetActive(false);
			lockObject.SetActive(true);
			gameObject.GetComponent<Button>().enabled= false;
		}
	}

	public void GoToLevel()
	{
		// Locked buttons do nothing here even if called from elsewhere.
		if(isUnlocked)
		{
			if(mainMenu.googleAnalytics)
			{
				mainMenu.googleAnalytics.LogEvent("MainMenu Buttons", "ChooseLevel", "Select level",(long)levelID);
			}
			if(levelID == 1)
			{
				mainMenu.levelToLoad = levelID;
				mainMenu.Book_nextPage(3, true);
			}
			else if(levelID == 4)
			{
				mainMenu.levelToLoad = levelID;
				mainMenu.Book_nextPage(8, true);
			}
			else
			{
				mainMenu.levelToLoad = levelID;
				mainMenu.StartLevel();
			}
		}
	}
}
