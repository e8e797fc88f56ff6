/*
 * Runs once at startup and sets a localized loading label, marks a fresh game start in
 * PlayerPrefs, sets up the store, and then loads the scene at build index 2 after one second. Each
 * store handler reads the balance of the first paid chapter and saves the result under one
 * PlayerPrefsElite key. When a main menu tagged "MainMenu" is present, the handler also swaps that
 * chapter's locked and unlocked objects.
 */
using UnityEngine;
using System.Collections;

public class ClearVariablesScene : MonoBehaviour
{

	void Start ()
	{
		GameObject loadingTextObject = GameObject.Find("LoadingText");
		if(loadingTextObject){
			UnityEngine.UI.Text loadingText = loadingTextObject.GetComponent<UnityEngine.UI.Text>();
			if(loadingText){
				switch(Application.systemLanguage){
				case SystemLanguage.Polish:
					loadingText.text = "Wczytywanie";
					break;
				default:
					loadingText.text = "Loading";
					break;
				}
			}
		}
		PlayerPrefs.SetInt("SA_gameJustStarted", 1);
		// Keeps this object, which owns the store handlers, alive through the scene load below.
		DontDestroyOnLoad(gameObject);
		StartCoroutine(LoadingSequence());
	}




	protected IEnumerator LoadingSequence(){
		InitializeStore();
		yield return new WaitForSeconds(1f);
		Application.LoadLevel(2);
	}




	public void InitializeStore(){
		// The store is set up and the handlers are subscribed only when both event objects exist
		// in the scene.
		if(GameObject.Find("CoreEvents") && GameObject.Find("StoreEvents")){
			Soomla.Store.SoomlaStore.Initialize(new SA_StoreDefinitions());
			Soomla.Store.StoreEvents.OnMarketRefund += onMarketRefund;
			Soomla.Store.StoreEvents.OnMarketPurchase += onMarketPurchase;
			Soomla.Store.StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
		}
	}



	public void onMarketPurchase (Soomla.Store.PurchasableVirtualItem pvi, string payload, System.Collections.Generic.Dictionary<string, string> extra)
	{
		MainMenu menu = null;
		GameObject goMainMenu = GameObject.FindGameObjectWithTag("MainMenu");
		if(goMainMenu){
			menu = goMainMenu.GetComponent<MainMenu>();
		}

		// A positive balance unlocks chapter index 1. A zero balance leaves the saved flag and the
		// menu as they are, unlike the two handlers below.
		if(Soomla.Store.StoreInventory.GetItemBalance("chapter_1") > 0){
			PlayerPrefsElite.SetInt("SA_boughtPacks_1", 1);
			Debug.Log("ODBLOKOWAYWANIE " + Time.time);
			if(menu){
				menu.chapterLocked[1].SetActive(false);
				menu.chapterUnlocked[1].SetActive(true);
			}
		}
			
	}



	public void onMarketRefund(Soomla.Store.PurchasableVirtualItem pvi) {
		MainMenu menu = null;
		GameObject goMainMenu = GameObject.FindGameObjectWithTag("MainMenu");
		if(goMainMenu){
			menu = goMainMenu.GetComponent<MainMenu>();
		}

		// This handler and the restore handler resync in both directions: a balance above zero
		// unlocks the chapter, otherwise the flag is set to 0 and the chapter is locked again.
		if(Soomla.Store.StoreInventory.GetItemBalance("chapter_1") > 0){
			PlayerPrefsElite.SetInt("SA_boughtPacks_1", 1);
			if(menu){
				menu.chapterLocked[1].SetActive(false);
				menu.chapterUnlocked[1].SetActive(true);
			}
		}else{
			PlayerPrefsElite.SetInt("SA_boughtPacks_1", 0);
			if(menu){
				menu.chapterLocked[1].SetActive(true);
				menu.chapterUnlocked[1].SetActive(false);
			}
		}
	}



	public void onRestoreTransactionsStarted() {
		MainMenu menu = null;
		GameObject goMainMenu = GameObject.FindGameObjectWithTag("MainMenu");
		if(goMainMenu){
			menu = goMainMenu.GetComponent<MainMenu>();
		}
		if(Soomla.Store.StoreInventory.GetItemBalance("chapter_1") > 0){
			PlayerPrefsElite.SetInt("SA_boughtPacks_1", 1);
			if(menu){
				menu.chapterLocked[1].SetActive(false);
				menu.chapterUnlocked[1].SetActive(true);
			}
		}else{
			PlayerPrefsElite.SetInt("SA_boughtPacks_1", 0);
			if(menu){
				menu.chapterLocked[1].SetActive(true);
				menu.chapterUnlocked[1].SetActive(false);
			}
		}
	}
}
