using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Balance-scale game. Each pan starts at a different random target weight, and the player drags
/// weights onto the pans until both sides are equal.
/// </summary>
public class MiniGame_Odwazniki_core : MiniGame_core {										//Skrypt sterujacy minigra

	/// <summary>
	/// These IDs double as indices into weightToTarget, currentWeight, _rTalerz, connectors,
	/// connected and waypoints.
	/// </summary>
	[HideInInspector] public const int LEFT_SIDE = 0;										//ID lewej strony
	[HideInInspector] public const int RIGHT_SIDE = 1;										//ID prawej strony

	protected bool showingHelp;

	protected const float ROTATION_DELTA = 20f;							//Maksymalna roznica w obrocie zapadki, kiedy jedna strona sie "wypelni" odwaznikami a druga nie
	/// <summary>
	/// 270 is the angle at which the pans hang level. CalculateRotation always clamps the result to
	/// the range 230 to 310.
	/// </summary>
	protected const float START_ZAPADKA_ROTATION = 270f;					//Rotacja w momencie, kiedy talerze sa rowne. Standardowo 270stopni
	protected int HELP_LAYER_ID = 1;
	protected Vector3 lastMousePos = new Vector3 (0f, 0f, 0f);
	/// <summary>
	/// Random.Range with int arguments excludes the maximum, so targets fall in 5 to 14.
	/// </summary>
	protected const int MIN_TARGET = 5;									//Minimalna waga do trafienia na kazdym z talerzy
	protected const int MAX_TARGET = 15;									//Maksymalna bazowo waga do trafienia na kazdym z talerzy

	protected const float ROTATION_TIME = 0.25f;							//Czas w zapadce, ktora rotuje sie po kazdej zmianie wagi
	protected const float ANIMATION_TIME = 0.4f;							//Jak szybko porusza sie odwaznik

	public MiniGame_Odwazniki_odwaznik[] odwazniki;											//Lista, a raczej tablica wszystkich zeskrypowanych odwaznikow

	public Transform _tMainOdwazniki;														//Parent dla odwaznikow

	protected int[] weightToTarget;															//0 - waga, na jaka trzeba trafic na lewym talerzu. 1 - to samo lecz na prawym
	protected int[] currentWeight;															//0 - aktualna waga na lewym talerzu. 1 - to samo lecz na prawym
	public GameObject[] weightText;															//Obiekty w grze tekstu wymaganej i aktualnej wagi (lewy i prawy talerz)
	protected TextMesh[] weightText_text;													//TextMesh z wymaganej i aktualnej wagi
	protected Transform[] _tWeightText;														//Transformy tekstow z informacja nt wymaganej i docelowej wagi

	protected Rect[] _rTalerz;																//Jesli pozniej myszka zostanie zwolniona, to mozna sprawdzic, czy w ktoryms z waginikow. Rect - czy mysz znajduje sie w danym Rect (keidy juz odwazniki maja ustalona swoja waznosc)

	public GameObject zapadkaObject;														//Objekt i transform zapadki, ktora sie obraca, gdy wagi nie sa rowne
	protected Transform _tZapadka;
	[HideInInspector] public bool zapadkaIsRotated;											//Czy ttrwa rotacja zapadki do tej pory. Kiedy tak, zabraniamy robienia jakichkolwiek ruchow przezp gracza
	protected float lastZapadkaRot;															//Ostatnia rotacja zapadki, zeby mozna sprawdzac, w ktora strone, szybkosc jak bardzo i kiedy zakonczyc rotacje

	public Transform[] connectors;															//B0 - polozenie laczenia odwaznikow (relatywne co do zapadki) z lewym talerzem, a 1 - z odwaznikami z prawym odwaznikiem
	public Transform[] connected;															//B0 - polozenie z laczenia (dziateko laczenia) odwaznikow (relatywne co do zapadki) z lewym talerzem, a 1 - z odwaznikami z prawym odwaznikiem

	[HideInInspector] public bool odwaznikLock;												//Czy wybrano jakis odwacznik
	[HideInInspector] public bool mouseHeld;												//Czy odwaznik trzyma mysz (bez dotyku), do jej OnMouseUp na odwazniku
	protected int activeOdwaznikID;															//ID wybranego odwaznika

	public Transform[] waypoints;															//B0 - Polozenie docelowe po przeniesieniu na lewym talerzu, a 1 - na prawym talerzu.
	protected string[] prefixInfos;

	public GameObject closeButton;
	public GameObject helpButton;
	public GameObject helpContainer;
	public Text helpText;
	public GameObject skipButton;








	public override void PrepareGame (bool useCameraAnimation = true, float startOffset = 0f){					//Przygotowywanie minigry
		player.SetGameLight ();
		player.actualMiniGame = this;
		player.playerInterface.ClearActiveObject ();
		player.playerInterface.searchText_GO.SetActive (false);						//Wylaczenie pokazywania informacji tekstowych, ktore zostaly uruchomione wczesniej podczas szukania niepowiazanych obiektow

		_tZapadka = zapadkaObject.transform;

		_tWeightText = new Transform[2];
		weightText_text = new TextMesh[2];
		// weightText must hold exactly two entries, because the arrays it fills are fixed at
		// length 2.
		for (int i = 0; i < weightText.Length; i++) {								//Pobranie tekstow wag obu talerzy
			_tWeightText [i] = weightText [i].transform;
			weightText_text [i] = weightText [i].GetComponent<TextMesh> ();
		}

		// The rects start empty and get their real size in ChangeRotation_Instant, which runs
		// before any input.
		_rTalerz = new Rect[2];
		_rTalerz [LEFT_SIDE] = new Rect (0f, 0f, 0f, 0f);
		_rTalerz [RIGHT_SIDE] = new Rect (0f, 0f, 0f, 0f);

		weightToTarget = new int[2];
		weightToTarget [LEFT_SIDE] = Random.Range (MIN_TARGET, MAX_TARGET);				//Minimalna waga na lewym taleru
		// The two targets must differ, otherwise the game would already be balanced at the start.
		weightToTarget [RIGHT_SIDE] = Random.Range (MIN_TARGET, MAX_TARGET);				//Prawy talez musi miec inna wygenerowana wage
		while (weightToTarget [LEFT_SIDE] == weightToTarget [RIGHT_SIDE]) {							//Prawy talerz mial taka sama wage, wygenerowano ja ponownie
			weightToTarget [RIGHT_SIDE] = Random.Range (MIN_TARGET, MAX_TARGET);
		}

		currentWeight = new int[2];
		// Each pan starts at its own target value, so the game is won when the added weights make
		// the two totals equal.
		ChangeTalerzWeight (LEFT_SIDE, weightToTarget [LEFT_SIDE]);								//Ustawienie wymaganej wagi
		ChangeTalerzWeight (RIGHT_SIDE, weightToTarget [RIGHT_SIDE]);

		for (int i = 0; i < connectors.Length; i++) {								//Ustawienie polaczen talerzy z zapadka
			connected [i].position = connectors [i].position;
		}

		// Each weight's ID is drawn at random and removed from the list, which shuffles them, so
		// the solving weights land in random slots.
		List<int> idList = new List<int> (odwazniki.Length);									//Lista ID do przetasowania
		for (int i = 0; i < odwazniki.Length; i++) {
			idList.Add (i);
		}
		int[] shuffledIDs = new int[odwazniki.Length];											//Przetasowana lista losowych odwaznikow (ich ID)
		for (int i = 0; i < odwazniki.Length; i++) {
			int index = Random.Range (0, idList.Count);
			shuffledIDs [i] = idList[index];														//ID odwaznika
			idList.RemoveAt (index);															//Odwaznik zostaje usuniety z listy, aby nie zostal wylosowany ponownie
		}
		idList = null;

		// The solution uses 3 or 4 weights, because the int maximum of Random.Range is excluded.
		// odwazniki therefore needs at least 4 entries.
		int realWeights = Random.Range (3, 5);									//Liczba odwaznikow potrzebnych do rozwiazania
		int usedWeights = 0;

		// This difference is what the solving weights must cover. They may go on the lighter pan,
		// or some may go on the heavier one.
		int weightDifference = weightToTarget [LEFT_SIDE] - weightToTarget [RIGHT_SIDE];			//Roznica miedzy wagami, ktora trzeba wyrownac odwaznikami
		for (int i = 0; i < realWeights - 1; i++) {								//Ograniczamy liczbe wag, aby ostatecznie samemu dopisac ja na sam koniec, a nie czekac az sama sie wypelni
			// Weights are drawn up to 1.75 times the remaining difference and then clamped to it.
			// For a difference of 4 the maximum is 7, the draw is 1 to 6, and it is clamped to 4.
			int maximumForRandom = Mathf.Abs ((int)(weightDifference * 1.75f));	//Maksymalna waga losowania
			// Random.Range(1, 1) would always return 1, so a floor of 2 keeps the range valid.
			if (maximumForRandom < 2) {											//Najmniejsza dopuszczalna granica losowania to 2
				maximumForRandom = 2;
			}
			int randomWeight = Random.Range (1, maximumForRandom);				//Losowanie wagi odwaznika
			if (Mathf.Abs (weightDifference) < randomWeight) {					//Gdyby waga wylosowana byla wieksza niz roznica w wagach
				randomWeight = Mathf.Abs (weightDifference);
			}
			odwazniki [shuffledIDs [usedWeights]].SetWeight (randomWeight);		//Ustawienie wagi odwaznika
			usedWeights++;
			if (weightDifference > 0) {												//Pomoc w poprawnym liczeniu bardziej ogolnym. Roznica w wagach
				weightDifference -= randomWeight;
			} else {
				weightDifference += randomWeight;
			}
			// The loop stops early when the difference is covered, so fewer weights than
			// realWeights can be used.
			if (weightDifference == 0) {										//Roznica zostala juz wyrownana
				break;
			}
		}

		weightDifference = Mathf.Abs (weightDifference);						//Ujemna waga zostaje obrucona
		// The last solving weight takes whatever difference is left, so the puzzle always has an
		// exact solution.
		if (weightDifference > 0) {												//Zostala jeszcze roznica do wyrownania
			odwazniki [shuffledIDs [usedWeights]].SetWeight (weightDifference);	//Kolejny odwaznik zostaje ustawiony tak, aby wyrownal pozostala roznice
			usedWeights++;
		}
		// The remaining weights get random values from 1 to 14. They may also form other valid
		// solutions.
		for (int i = usedWeights; i < shuffledIDs.Length; i++) {					//Reszta odwaznikow, ktore potencjalnie sa niepotrzebne
			odwazniki [shuffledIDs [i]].SetWeight (Random.Range (1, MAX_TARGET));	//Odwaznik z losowa waga
		}

		// The pan rects depend on the platform rotation, so they are calculated here before the
		// first touch.
		ChangeRotation_Instant ();									//Aby nie rotowalo w czasie generowania, jakie odwazniki i jak musza sie ustawic
		TranslateInterface ();
		helpContainer.SetActive (false);							//Schowanie pomocy. Moze sie wylaczyc po pierwszej wizycie, albo moazna go specjalnie wywolac

		// The help screen opens automatically only on the first visit for this HELP_LAYER_ID. The
		// key is written before it is shown.
		if (!PlayerPrefs.HasKey ("SA_helpLayer_" + HELP_LAYER_ID)) {	//Nie odwiedzano tej minigry (albo pierwszy raz dodanej), wiec pokaz instrukcje
				PlayerPrefs.SetInt ("SA_helpLayer_" + HELP_LAYER_ID, 1);	//Gracz juz odwiedzil taka minigre i nie powinna mu byc wiecej pokazywana jej instrukcja
			ShowHelp ();
		}
	}

	protected void TranslateInterface (){					//Ustawienie tlumaczenia interface
		prefixInfos = player.translator.Get_MiniGameTraslate_Odwazniki ();
		helpText.text = prefixInfos [0];
	}







	void Update () {										//Sprawdza polozenie wagi, jesli wciskamy, albo przeniesienie jej, jesli zwalniamy
		if (odwaznikLock) {
			// The drop is resolved on the first frame with no touches and no held mouse, using the
			// last recorded pointer position.
			if (Input.touches.Length == 0 && !mouseHeld) {			//Zwolniono przycisk
				bool usedInGame = false;
				for (int i = 0; i < _rTalerz.Length; i++) {			//Przeszukuje wszystkie talerze
					// The first pan whose rect contains the drop point wins, because the rects can
					// overlap.
					if (_rTalerz [i].Contains (lastMousePos)) {			//Czy trafiono w jeden z talerzy
						odwazniki [activeOdwaznikID].Use (i);			//Uzywanie odwaznika. Zameiana wartosci talerzy, rotacja zapadki itd.
						usedInGame = true;								//Odwaznik zostal uzyty i trafil w jeden z talerzy
						break;
					}
				}
				if (!usedInGame) {										//Gdyby rzucano obok (nie trafiano w zaden z talerzy)
					odwazniki [activeOdwaznikID].DontUse ();			//Odwaznik wraca na miejsce
				}
				odwaznikLock = false;									//Jakis odwaznik zostal zwolniony - miejsce jest wolne dla innego
			} else {
				lastMousePos = Input.mousePosition;						//Pozycja myszy - bedzie wykorzystywana przy zwalnianiu, aby sprawdzalo co jest w danym miejscu

				// Depth 13 sets the plane in front of the camera on which the dragged weight
				// moves.
				Vector3 pointerWorldPosition = player.gameCamera.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 13f));				//Zamiana polozenia ze sceny na pozycje dla obiektu
				// A dragged weight can never go lower than its resting height.
				if (pointerWorldPosition.y < odwazniki [activeOdwaznikID].myStartPosition.y) {		//Odwaznik chcial zjechac ponizej swojej pozycji poczatkowej
					pointerWorldPosition.y = odwazniki [activeOdwaznikID].myStartPosition.y;
				}
				odwazniki [activeOdwaznikID].myTransform.position = new Vector3 (pointerWorldPosition.x, pointerWorldPosition.y, odwazniki [activeOdwaznikID].myTransform.position.z);	//Przeniesienie odwaznika wraz z palcem, mysza itd.
			}
		}
	}


	protected void ChangeTalerzWeight (int talerzID, int newWeight){			//Zmiana wagi danego talerza
		currentWeight [talerzID] = newWeight; 										//Zapisanie nowej wagi na talerzu
		weightText_text [talerzID].text = newWeight.ToString ();					//Pokazanie nowej wagi w textmeshie
	}

	protected float CalculateRotation (){					//Obliczenie obrotu zapadki na podstawie stosunku wag na talerzach
		// A larger left pan turns the platform the other way. With left 10 and right 5 the angle
		// is 270 - 20 * 0.5 = 260. A zero left weight would divide by zero, but targets start at 5
		// and only grow.
		float currentRotation = START_ZAPADKA_ROTATION - ROTATION_DELTA * (1f - (float)currentWeight [RIGHT_SIDE] / currentWeight [LEFT_SIDE]);		//Nowa rotacja, gdy jeden talerz jest ciezszy i trzeba obrocic zapadke
		if (currentRotation > 310f) {				//Ograniczenie maksymalnego obrotu
			currentRotation = 310f;
		} else if (currentRotation < 230f) {		//Ograniczenie minimalnego obrotu
			currentRotation = 230f;
		}
		return currentRotation;
	}

	protected void CalculateTalerzTriggers (){				//Sprawdzenie wymiarow obszarow na talerzach, w ktore mozna celowac odwaznikami
		Vector3 textScreenPosition;
		// Each pan's drop area is a square half the screen width wide, centred on that pan's
		// weight text. On a 1080-wide screen it is 540 px.
		float diameter = Screen.width * 0.5f;				//Talerze sa zawsze takiej samej wielkosci, wiec nie ma problemu z tym, aby podac dwie zmienne
		float halfDiameter = diameter * 0.5f;

		for (int i = 0; i < _rTalerz.Length; i++) {
			textScreenPosition = player.gameCamera.WorldToScreenPoint (_tWeightText [i].position);
			_rTalerz [i].Set (textScreenPosition.x - halfDiameter, textScreenPosition.y - halfDiameter, diameter, diameter);
		}
	}

	protected void ChangeRotation_Instant (){				//Podczas przygotowywania minigry nie chcemy, aby zapadka obracala sie w czasie ustawiania odwaznikow, wag itd.
		float newRotation = CalculateRotation ();
		_tZapadka.rotation = Quaternion.Euler (new Vector3 (newRotation, 90f, 0f));			//Obrot zapadki wokol osi X
		// The pans are reattached to their mounting points after the turn so they do not drift.
		for (int i = 0; i < connectors.Length; i++) {						//Kazdy odwacznik, ktory jest dzieckiem zapadki, ale nie jest dzieckiem talerzy dziedziczy polozenie relatywne wzgledem zapadki, co oznacza, ze skoczy on do innego miejsca pomimo braku zmiany pozycji. Dlatego nalezy ustawic ponownie relatywne odwazniki, aby na stale polaczyly sie z zapadka.
			connected [i].position = connectors [i].position;
		}
		lastZapadkaRot = newRotation;											//Ostatni obrot zapadki to ten, obecny w czasie "normalnym"
		CalculateTalerzTriggers ();
	}

	protected void ChangeRotation_Start (bool useAnimation){				//Rozpoczecie obrotu zapadki
		// This flag stays set until ChangeRotation_End finishes. It blocks new drags and
		// ClearOdwazniki during the turn.
		zapadkaIsRotated = true;									//Nie wolno przesuwac teraz odwaznika, kiedy zapadka sie obraca - blokujemy to za pomoca tego. Po zakonczeniu obrotu zapadki zamieni z powrotem na false.
		// With animation, the weight's own move calls ChangeRotation_End when it arrives.
		if (!useAnimation) {										//Bez animacji odwaznika obrot zaczyna sie od razu
			StartCoroutine (ChangeRotation_End ());
		}
	}

	/// <summary>
	/// The target is read once at the start. A weight change during the turn is reflected only in
	/// the next rotation.
	/// </summary>
	public IEnumerator ChangeRotation_End (){					//Plynny obrot zapadki do nowej rotacji w czasie ROTATION_TIME
		float targetRot = CalculateRotation ();

		float timeToEnd = ROTATION_TIME;
		while (true) {
			timeToEnd -= Time.deltaTime;
			if (timeToEnd < 0f) {												//Rotacja zakonczona
				timeToEnd = 0f;
			}
			float scalableTime = (ROTATION_TIME - timeToEnd) / ROTATION_TIME;	//Lerpowanie wymaga zmiany czasu rzeczywistego 0.25 na podzialke [0;1]. Sprawdza, ile jestesmy od zakonczenia animacji (wiec zawsze od 0 to 1).
			float newRot = Mathf.Lerp (lastZapadkaRot, targetRot, scalableTime);
			_tZapadka.rotation = Quaternion.Euler (new Vector3 (newRot, 90f, 0f));
			for (int i = 0; i < connectors.Length; i++) {						//Kazdy odwacznik, ktory jest dzieckiem zapadki, ale nie jest dzieckiem talerzy dziedziczy polozenie relatywne wzgledem zapadki, co oznacza, ze skoczy on do innego miejsca pomimo braku zmiany pozycji. Dlatego nalezy ustawic ponownie relatywne odwazniki, aby na stale polaczyly sie z zapadka.
				connected [i].position = connectors [i].position;
			}
			// The win check runs only after the turn ends, so the player sees the platform level
			// off first.
			if (timeToEnd <= 0f) {
				CalculateTalerzTriggers ();
				lastZapadkaRot = newRot;
				zapadkaIsRotated = false;
				// Equal totals win the game even if they differ from the targets, because only the
				// pans are compared.
				if (currentWeight [LEFT_SIDE] == currentWeight [RIGHT_SIDE]) {					//Wygranie minigry
					WinGame ();
				}
				break;
			} else {
				yield return null;												//Jesli nie juz zakonczono obrot, mozna przejsc do nastepnej klatki animacji
			}
		}
	}

	public void BlockWeight (){										//Blokada przesuwania odwaznikow
		zapadkaIsRotated = true;
	}

	public void StartUsingOdwaznik (int odwaznikID){				//Pozwolony wybrac do przeniesienia odwaznik, oraz znamy jego ID
		odwaznikLock = true;
		mouseHeld = Input.touches.Length == 0;					//Wcisnieto mysza, nie palcem
		activeOdwaznikID = odwaznikID;
	}

	/// <summary>
	/// The weight counts at once, but the platform turns only after the weight's animation ends.
	/// </summary>
	public void AddWeight (int weight, int side){					//Ustawia wage (zmienia wartosc talerza), rotuje zapadke. Gracz jednak nie moze przez ten czas uzyc odwaznika, gdyz ta sie rotuje
		ChangeTalerzWeight (side, currentWeight [side] + weight);	//Zmiana wartosci talerza
		ChangeRotation_Start (true);								//Zmiana rotacji zapadki
	}

	public void ClearOdwazniki (){									//Przywrocenie wszystkich odwaznikow do pozycji poczatkowej
		// A reset is ignored while the platform is turning.
		if (!zapadkaIsRotated) {
			ChangeTalerzWeight (LEFT_SIDE, weightToTarget [LEFT_SIDE]);								//Zmiana wartosci talerza
			ChangeTalerzWeight (RIGHT_SIDE, weightToTarget [RIGHT_SIDE]);								//Zmiana wartosci talerza
			ChangeRotation_Start (false);							//Obrot zapadki zaczyna sie od razu
			for (int i = 0; i < odwazniki.Length; i++) {			//Wszystkie odwazniki wracaja ne miejsce
				if (odwazniki [i].isUsed) {
					odwazniki [i].SetStartPosition ();				//Odwaznik wraca na miejsce
				}
			}
		}
	}

	protected void WinGame (){										//Wygrano gre!
		player.SendInfoMessage (player.translator.systemWords [3], false);			//Wiadomosc nt wygrania minigry
		activeObject.afterSucces (true);											//Zeby gracz mogl zebrac przedmiot po wygranej
		closeGame (true);															//Zamkniecie minigry
	}

	public void UseButtonClose () {					//Zamkniecie minigry, albo zamkniecie pomocy, jeli pomoc wlaczona
		if (showingHelp) {
			HideHelp ();
		} else {
			closeGame (true);
		}
	}

	public void ShowHelp (){						//Pokazywanie pomocy
		showingHelp = true;
		closeButton.SetActive (false);
		helpButton.SetActive (false);
		skipButton.SetActive (false);
		player.playerInterface.systemInterface.SetActive (false);
		helpContainer.SetActive (true);
		// The game is paused while help is shown. This also stops the GyroscopeBall Update and the
		// time-based animations.
		Time.timeScale = 0f;
		player.playerMenu.PlayButtonSound ();
	}

	public void HideHelp (){					//Ukrywanie pomocy
		showingHelp = false;
		if (!player.isTutorialEnabled) {		//W trybei tutorial minigry nie ma mozliwosci jej przedwczesnego zamkniecia
			closeButton.SetActive (true);
		}
		helpButton.SetActive (true);
		skipButton.SetActive (true);
		player.playerInterface.systemInterface.SetActive (true);
		helpContainer.SetActive (false);
		Time.timeScale = 1f;
		player.playerMenu.PlayButtonSound ();
	}
}
