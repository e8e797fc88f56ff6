/*
 * Passes a call to onEndAnimation on to the MainMenu's onEndMainLogoAnimation.
 */
using UnityEngine;

public class EndMainLogoAnimation : MonoBehaviour {

	public MainMenu mainMenu;

	public void onEndAnimation()
	{
		mainMenu.onEndMainLogoAnimation();
	}
}
