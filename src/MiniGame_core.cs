using UnityEngine;

/// <summary>
/// Shared base class for all mini-games: finding the player, closing, skipping and analytics.
/// </summary>
public class MiniGame_core : MonoBehaviour {							//Skrypt ogolny dla wszystkich minigier

	[HideInInspector] public Player player;
	[HideInInspector] public ActiveObject activeObject;					//Aktywny obiekt, ktory uruchomil minigre

	protected bool usedSkipButton;										//Czy wciskano przycisk pomijania minigry

	void Awake () {
		// An assigned player is kept. Otherwise the object tagged Player is looked up, and it must
		// have a Player component.
		if (player == null) {
			player = GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ();			//Szukanie gracza, jesli nigdy nie byl przypisany
		}
	}

	public virtual void PrepareGame (bool useCameraAnimation = true, float startOffset = 0f){	//Przygotowuje minigre
		player.playerInterface.ClearActiveObject ();
	}

	public virtual void AfterCloseTutorial (){								//Pare minigier wykorzystuje tutroial. Zazwyczaj jest to wersja uproszczona. Ta funkcja sluzy do wydarzen, jakie powinny zajsc po zakonczeniu instrukcji.

	}

	/// <summary>
	/// The light is always restored and this object is always destroyed. Enemies, cameras, the
	/// interface and the gyroscope are reset only when restartGame is true.
	/// </summary>
	public void closeGame (bool restartGame = true){						//Zamyka minigre. Wlacza rowniez ponownie kursor lub normalne widoki. Mozliwe jest wylaczenie wszystkiego, aby nie uruchamiano narazie innych rzeczy.
		if (restartGame) {
			player.StartEnemies ();													//Ponowne wlaczenie wrogow
			player.gameCamera.enabled = false;
			player.gameCamera.gameObject.SetActive (false);
			player.playerInterface.turnOnInterface ();

			// Tilt input is turned off on every full close, whatever the player chose inside the
			// game.
			Input.gyro.enabled = false;											//Zeby wylaczyc gyroscope z minigier, jesli nie chcemy go dalej uzywac
		}
		player.SetNormalLight ();													//Powrot swiatla do normy
		Destroy (this.gameObject);												//Usuniecie minigry
	}

	/// <summary>
	/// Ends the game as a win after the skip flow, so the player can still collect the item.
	/// </summary>
	public virtual void SkipGame (){										//Wlaczenie funkcji pomijania minigry
		usedSkipButton = true;
		if (player.googleAnalytics) {												//Google logatycs. Zostala wcisnieta reklama pomijania minigry
			player.googleAnalytics.LogEvent ("MiniGames Buttons", "Skip MiniGame", "Finish Skip Game", 0);
		}
		if (player.isTutorialEnabled) {												//Minigra rozgrywala sie w czasie tutorialu
			player.levelManager.tutorial.ResumeCurrentBoard ();						//Wlaczenie tutorial boardu narazie nie widocznego
		}
		player.SendInfoMessage (player.translator.systemWords [3], false);			//Wiadomosc nt wygrania minigry
		activeObject.afterSucces (true);												//Zeby gracz mogl zebrac przedmiot po wygranej
		closeGame (true);															//Zamkniecie minigry
	}

	public virtual void StartGame (){								//Jest wywolywany po zakonczeniu animacji. Mozna, dla przykladu, wlaczyc stopmaty.

	}


	/// <summary>
	/// Only starts the skip flow through playerAds. SkipGame is expected to finish it later.
	/// </summary>
	public virtual void UseButtonSkip (){							//Przycisk pomijania minigry
		if (player.googleAnalytics) {									//Google logatycs. Zostala wcisnieta reklama
			player.googleAnalytics.LogEvent ("MiniGames Buttons", "Skip MiniGame", "Start Skip Game", 0);
		}
		player.playerAds.StartSkipGame ();								//Uruchomienie animacji z pomijaniem minigry
	}

	protected virtual void TryUnlockAchievement (){					//Czy odblokowano jakies osiagniecia w minigrach

	}
}
