using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base for the platform-and-ball mini-game. Touch drags turn _tLockRotation around the screen
/// centre; onWin and onLose are driven by the win and death colliders.
/// </summary>
public class MiniGame_GyroscopeBall_core : MiniGame_core {

	[HideInInspector] public bool gyroEnabled;

	public GameObject closeButton;
	public Image gyroscopeImage;							//Aby zmienic kolory giroskopu

	public Transform _tLockRotation;						//Za jej pomoca obracam cala zapadka, na ktorej podskakuje bila
	public Text swipeText;									//Aktualna informacja tekstowa nt wciskania ekranu lub giroskopu

	protected bool mouseDown;								//Czy przytrzymano ekran
	protected int triggersNeeded;

	protected Vector2 startVector;
	protected Vector2 screenMiddle = new Vector2 (0f, 0f);





	public override void PrepareGame (bool useCameraAnimation = true, float startOffset = 0f){				//Przygotowanie minigry
		player.SetGameLight ();
		player.actualMiniGame = this;
		player.playerInterface.ClearActiveObject ();
		player.playerInterface.searchText_GO.SetActive (false);			//Wylaczenie pokazywania informacji tekstowych, ktore zostaly uruchomione wczesniej podczas szukania niepowiazanych obiektow

		mouseDown = false;												//Klikniecie przy ekranie
		gyroEnabled = false;											//Czy jest wlaczony gyroscope
		swipeText.text = player.translator.systemWords [1];					//Informacja w rogu nt tego, czy jest wlaczony gyro, czy nie

		// Recomputed on every PrepareGame so the drag centre follows the current screen size, for
		// example 1080x1920 gives (540, 960).
		screenMiddle.Set (Screen.width / 2f, Screen.height / 2f);			//Wyrpodkowanie srodka ekranu

		if (player.isTutorialEnabled) {						//Aby nie mogl wychodzic z minigry
			closeButton.SetActive (false);
		} else {
			closeButton.SetActive (true);
		}
	}

	public override void AfterCloseTutorial (){					//Przyciski tyczace sie minigry sa widoczne dopiero, kiedy przejda instrukcje nt minigry
		closeButton.SetActive (true);
	}

	void Update () {																//Obracanie zapadki przesuwaniem palca wokol srodka ekranu
		// While the time scale is zero the platform must not turn, and the drag state is left as
		// it was.
		if (Time.timeScale == 0f) {												//Nie sprawdzam, kiedy czas jest zatrzymany
			return;
		}
		// Only the presence of a touch is read here; the position comes from Input.mousePosition,
		// which Unity maps to the first touch.
		if (Input.touches.Length > 0) {									//Czy dotknieto ekranu
			if (!mouseDown) {											//Jeszcze go nie przytrzymywano
				mouseDown = true;
				// The first frame of a touch only records the start vector, so a new press never
				// makes the platform jump.
				startVector.Set (Input.mousePosition.x - screenMiddle.x, Input.mousePosition.y - screenMiddle.y);			//Pozycja kliknienia wzgledem srodka
			} else {													//Aby ustalic roznice od ruchu
				Vector2 endVector = new Vector2 (Input.mousePosition.x - screenMiddle.x, Input.mousePosition.y - screenMiddle.y);	//Pozycja kliknienia wzgledem srodka
				// Vector2.Angle is always unsigned, from 0 to 180, so the direction has to come
				// from the cross product below.
				float angle = -Vector2.Angle (startVector, endVector);								//Kat miedzy poprzednia a aktualna pozycja palca, ze znakiem ujemnym
				if (angle != 0f) {
					// A positive z means the finger moved counter-clockwise around the centre, so
					// the sign is flipped to match.
					Vector3 cross = Vector3.Cross (startVector, endVector);							//Aby mozna bylo wykryc, czy obracalismy w lewo, czy w prawo
					if (cross.z > 0f) {																//Obracalismy w lewo na (0, 0)
						angle = -angle;
					}
					// The turn is capped at 360 degrees per second. At 60 fps that is 6 degrees
					// per frame, so fast swipes cannot spin the platform.
					float deltaSpeed = 360f * Time.deltaTime;
					if (angle > deltaSpeed) {				//Zeby nie obracalo sie za szybko
						angle = deltaSpeed;
					} else if (angle < -deltaSpeed) {
						angle = -deltaSpeed;
					}
					_tLockRotation.Rotate (0f, 0f, angle);
				}
				// Each frame measures only the change since the previous frame, not the change
				// since the press.
				startVector = endVector;
			}
		} else if (mouseDown) {												//Gracz podniosl palec. Do wyzej nie bylo wykrycia palca, a jesli jeszcze zmienna wskazywala na trzymanie, to oznacza koniec trzymania
			mouseDown = false;
		}
	}

	/// <summary>
	/// Called by the death floor. The game is closed first, and the tutorial or message calls after
	/// it still use player and activeObject.
	/// </summary>
	public void onLose (){									//Wywoluje destroyer. Jesli kulka spadla, to oznacza, ze gracz przegral minigre
		closeGame (true);
		if (player.isTutorialEnabled) {																							//Tutorial jest wlaczony
			activeObject.UseAction ();																							//Wlaczenie akcji. W ten sposob zostanie wlaczony error board
			player.levelManager.tutorial.SetTutorialBoard (14, false, true);													//Wlaczenie tutorial boardu nt przegranej w minigrze
		} else {																												//Tutorial jest wylaczony
			player.SendInfoMessage (player.translator.systemWords [2], false);													//Wiadomosc nt przegrania minigry
		}
	}

	/// <summary>
	/// Each win box that the ball hits counts down triggersNeeded. The hit ball is destroyed only
	/// when the game does not end.
	/// </summary>
	public void onWin (MiniGame_GyroscopeBall_zapadka zapadka){			//Kulka wpadla w zapadke w srodku "koloru". Najpierw trzeba zliczyc tylko te zapadki, ktore sa w srodku, a jesli wszystkie zostana zebrane, to mozna wygrac
		if (player.isTutorialEnabled) {								//Jesli tutorial w drodze, to po zmianie kolorow mozna bedzie go dalej wykonywac
			player.levelManager.tutorial.ResumeCurrentBoard ();
		}
		triggersNeeded--;											//Mniejsza liczba zapadek, ktore trzeba wymaga na wygranie
		// The check is <= 0, so a count that starts at zero or was already passed still ends the
		// game.
		if (triggersNeeded <= 0) {										//Wygrana! Wszystkie zapadki zostaly zebrane
			player.SendInfoMessage (player.translator.systemWords [3], false);			//Wiadomosc "osiagnieto cel"
			activeObject.afterSucces (true);											//Wlaczenie akcji, aby mozna bylo podniesc przedmiot, po wygranej
			closeGame (true);															//Zamkniecie minigry
		} else {									//Zapadeka zostaje usunieta
			Destroy (zapadka.gameObject);
		}
	}

	/// <summary>
	/// Switches between touch and tilt control and stores the choice under
	/// SA_DefaultGyroscopeStatus, 1 for tilt and 0 for touch.
	/// </summary>
	public void changeGyroscope (){						//Zmiana giroskopu na dotykowy i odwrotnie
		if (gyroEnabled) {
			// Any drag in progress is cleared so that going back to touch control starts from a
			// fresh press.
			mouseDown = false;
			gyroEnabled = false;
			Input.gyro.enabled = false;
			gyroscopeImage.color = player.color_unactiveButton;
			swipeText.text = player.translator.systemWords [1];				//Informacja obok giroskopu o giroskopie wylaczonym

			PlayerPrefs.SetInt ("SA_DefaultGyroscopeStatus", 0);			//Zapisanie domyslnego wlaczenia/wylaczenia giroskopu w minigrze
		} else {
			gyroEnabled = true;
			Input.gyro.enabled = true;
			gyroscopeImage.color = player.color_activeSetButton;
			swipeText.text = player.translator.systemWords [0];				//Informacja obok giroskopu o aktywnym giroskopie

			PlayerPrefs.SetInt ("SA_DefaultGyroscopeStatus", 1);			//Zapisanie domyslnego wlaczenia/wylaczenia giroskopu w minigrze
		}
	}
}
