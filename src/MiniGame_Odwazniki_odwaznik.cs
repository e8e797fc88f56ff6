using UnityEngine;

/// <summary>
/// A single weight. It can be dragged once until it returns to its start, and it reports drops to
/// the core script.
/// </summary>
public class MiniGame_Odwazniki_odwaznik : MonoBehaviour {		//Pojedynczy odwaznik, ktory gracz przenosi na jeden z talerzy

	public MiniGame_Odwazniki_core coreScript;

	protected GameObject myGO;
	public GameObject weightTextObject;
	protected TextMesh weightText;											//Wyswietla wage odwaznika

	public int myID;														//ID tego odwaznika
	[HideInInspector] public int myWeight;									//Waga na tym odwaniku

	[HideInInspector] public Transform myTransform;
	[HideInInspector] public Vector3 myStartPosition;

	[HideInInspector] public bool isUsed;

	protected bool startingAnimation;
	protected int currentSide;								//Aktualna strona, na ktora odwaznik zaabsorbowal swoja wage

	public Transform[] waypoints;											//B0 - Polozenie docelowe po przeniesieniu na lewym talerzu, a 1 - na prawym talerzu.

	void Awake () {
		myGO = gameObject;
		myTransform = myGO.transform;
		// The start position is taken in Awake, so it must match the scene layout before
		// PrepareGame runs.
		myStartPosition = myTransform.position;								//Pozycja poczatkowa
		weightText = weightTextObject.GetComponent <TextMesh> ();
	}

	public void SetWeight (int newWeight){									//Ustawienie wagi odwaznika
		myWeight = newWeight;												//Zapamietanie wagi w odwazniku
		weightText.text = newWeight.ToString ();							//Pokazanie wagi w textmeshie nad odwaznikiem
	}

	void OnMouseDown () {													//Trzymanie przycisku na odwaznikiem
		// A drag starts only when no other weight is held and the platform is not turning.
		if (!isUsed && !coreScript.odwaznikLock && !coreScript.zapadkaIsRotated) {		//Jesli tamten odwaznik nie zostal uzyty, mozna poruszyc tym odwacznikiem i skrypt minigry pozwala na uzycie odwaznikiem
			coreScript.StartUsingOdwaznik (myID);							//Odwaznik mozna przenosic teraz wszedzie (Update w scrycie "core")
			// Set at once so this weight cannot be picked again. It is cleared only when it
			// finishes going back to its start.
			isUsed = true;													//To zaprzecza wykorzystaniu jakichkolwiek odwacznikiow do czasu powrotu tego na miesjce
		}
	}

	void OnMouseUp () {														//Zwolnienie myszy nad odwaznikiem lub poza nim
		coreScript.mouseHeld = false;										//Update w skrypcie "core" upusci odwaznik
	}

	public void DontUse (){													//Nie uzyto odwaznika, poniewaz zostal upuszczony poza obszarem talerzy
		SetStartPosition ();												//Czyli wrocono go na miejsce. NIE zmieniono srodka zapadki
	}

	public void Use (int sideID){											//Odwaznik zostaje polozony na talerzu
		coreScript.AddWeight (myWeight, sideID);							//Dodanie wagi odwaznika do jednej ze stron
		currentSide = sideID;												//Na ktory talerz polozono odwaznik
		// Parenting to the pan's mounting point makes the weight follow the pan while it tilts.
		myTransform.SetParent (coreScript.connected [currentSide]);
		// A two-step move: first to the core's waypoint for that side, then in moveEnd to this
		// weight's own waypoint.
		iTween.MoveTo (myGO, iTween.Hash ("position", coreScript.waypoints [currentSide].position, "speed", 20f, "oncompletetarget", myGO, "oncomplete", "moveEnd"));  //Przejscie do celu na zapadki z animacja
	}

	protected void moveEnd (){												//Pierwszy etap przesuwania odwaznika zakonczony
		weightTextObject.SetActive (false);
		iTween.MoveTo (myGO, iTween.Hash ("position", waypoints[currentSide].position, "speed", 20f, "oncompletetarget", myGO, "oncomplete", "finishMove"));  //Przejscie do celu na zapadki z animacja
	}

	protected void finishMove (){											//Przesuwanie odwaznika na miejsce zakonczone
		// Arriving on the pan starts the platform turn that was put off in AddWeight.
		StartCoroutine (coreScript.ChangeRotation_End ());
	}

	/// <summary>
	/// Only the position is reset here. The weight's value is removed from the pan only by
	/// ClearOdwazniki resetting the totals.
	/// </summary>
	public void SetStartPosition (){										//Przywrocenie odwaznika na miejsce i wylaczenie blokady - po to, aby teraz mozna bylo ponownie nim odwazyc
		weightTextObject.SetActive (true);								//Przywrocenie tekstu pokazujacego wage tego odwaznka
		myTransform.SetParent (coreScript._tMainOdwazniki);										//Przywrocenie poczatkowego parenta
		iTween.MoveTo (myGO, iTween.Hash ("position", myStartPosition, "speed", 20f, "oncompletetarget", myGO, "oncomplete", "SetStartPosition_Finish"));  //Powrot na pozycje poczatkowa z animacja
	}

	protected void SetStartPosition_Finish (){								//Przywraca pozycje poczatkowa finish
		isUsed = false;														//Odwaznik mozna ponownie uzyc po powrocie na miejsce
	}
}
