using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Lean;

/// <summary>
/// Tracing game: every finger stroke becomes a line, and a collider follows the finger to collect
/// points. The game is won when the collected share reaches targetPercent, on release or when the
/// time runs out.
/// </summary>
public class MiniGame_Drawing_core : MiniGame_core
{
    protected int HELP_LAYER_ID;

    public GameObject skipButton;
    public GameObject closeButton;

    /// <summary>
    /// Czy gra już ruszyła?
    /// </summary>
    protected bool gameIsStarted = false;
    /// <summary>
    /// Czy kliknięto już przycisk myszki?
    /// </summary>
    protected bool mouseDown;
    /// <summary>
    /// Referencja do obrazu zasadniczego
    /// </summary>
    public GameObject mainImage;
    /// <summary>
    /// Transform głównego argumentu
    /// </summary>
    protected Transform _tMainImage;
    /// <summary>
    /// Referencja do prefaba linerenderera
    /// </summary>
    public GameObject lineRendererPrefab;
    /// <summary>
    /// Ukryty obiekt, w którym przesuwamy. Jest po to, aby nie uderzać w uderzenia samego prefaba, ale muszę go aktualizować prefabami,
    /// ponieważ inaczej nie będzie zgadzać się sortowania kolejności warstw
    /// </summary>
    public GameObject drawingCollider;
    /// <summary>
    /// Transform drawingCollidera
    /// </summary>
    protected Transform _tDrawingCollider;
    /// <summary>
    /// ID aktualnego linerenderera
    /// </summary>
    protected List<LineRenderer> lineRenderers = new List<LineRenderer>();
    /// <summary>
    /// -1 means no stroke has started yet.
    /// </summary>
    protected int currentLineRendererID = -1;

    /// <summary>
    /// The number of finger snapshots already drawn into the current line. The stroke ends when
    /// this count goes down.
    /// </summary>
    protected int lastSnapshotCount;
    /// <summary>
    /// Referencje do punktów
    /// </summary>
    protected MiniGame_Drawing_point[] points;
    /// <summary>
    /// Ilość zgarniętych punktów
    /// </summary>
    protected int currentPoints;
    /// <summary>
    /// Zgarnięty procent poinktów
    /// </summary>
    protected float currentPercent;
    /// <summary>
    /// Czas gry
    /// </summary>
    public float timeToAnswer;
    /// <summary>
    /// Procent konieczny dla wygrania gry
    /// </summary>
    public float targetPercent;
    /// <summary>
    /// Informacja iloba % konieczna do zaliczenia
    /// </summary>
    protected string targetPercent_text;
    /// <summary>
    /// Prefixy i sufixy informacji do czasu
    /// </summary>
    protected string[] prefixInfos;

    /// <summary>
    /// Warstwa z informacjami
    /// </summary>
    public GameObject infoLayer;
    /// <summary>
    /// Kontrolka czasu
    /// </summary>
    public Text infoTime;
    /// <summary>
    /// Kontrolka jakiej wartości procentoej już wykonano
    /// </summary>
    public Text infoComplete;

    public GameObject helpButton;
    protected bool showingHelp = false;
    public GameObject helpContainer;
    public Text helpText;

    /// <summary>
    /// Metoda z jakim search identyfikatorem zostanie przypisana po zakończeniu
    /// </summary>
    public int searchIdentifierAfterWin;


    /// <summary>
    /// Metoda przygotowywująca minigrę
    /// </summary>
    public override void PrepareGame(bool useCameraAnimation = true, float startOffset = 0.0f)
    {
        player.SetGameLight();
        player.actualMiniGame = this;
        player.playerInterface.ClearActiveObject();
        player.playerInterface.searchText_GO.SetActive(false);

        //Przypisanie wszystkich referencji
        _tMainImage = mainImage.transform;
        // Points are collected only once here, so points added later are not counted in the
        // percentage.
        points = mainImage.GetComponentsInChildren<MiniGame_Drawing_point>();
        for (int p = 0; p < points.Length; p++)
            points[p].PreparePoint(this);
        _tDrawingCollider = drawingCollider.transform;

        //Reset zmiennych
        currentPoints = 0;
        currentPercent = 0.0f;
        // targetPercent is a fraction: 0.75 is shown as "75%".
        targetPercent_text = (targetPercent * 100).ToString("0") + "%";
        TranslateInterface();

        helpContainer.SetActive(false);
        //Czy w ogóle pokazać pierwsze wskazówki?
        if (!PlayerPrefs.HasKey("SA_helpLayer_" + HELP_LAYER_ID.ToString()))
        {
            PlayerPrefs.SetInt("SA_helpLayer_" + HELP_LAYER_ID.ToString(), 1);
            ShowHelp();
        }
    }

    /// <summary>
    /// METoda tłumacząca kontrolki warstwy informacji
    /// </summary>
    protected void TranslateInterface()
    {
        prefixInfos = player.translator.Get_MiniGameTraslate_Drawing();
        // The translation array must have at least four entries: the time prefix, the time suffix,
        // the percent prefix, and the help text.
        helpText.text = prefixInfos[3];
        recalculateTimeShow();
        recalculatePercentShow();
    }
    /// <summary>
    /// METoda zmieniająca czas w interface
    /// </summary>
    protected void recalculateTimeShow()
    {
        infoTime.text = prefixInfos[0] + timeToAnswer.ToString("0.00") + prefixInfos[1];
    }
    /// <summary>
    /// Metoda zmieniająca informację o procentach w interface
    /// </summary>
    protected void recalculatePercentShow()
    {
        infoComplete.text = prefixInfos[2] + (currentPercent * 100).ToString("0") + "% / " + targetPercent_text;
    }
	
	/// <summary>
    /// Metoda wywoływana co klatkę
	/// </summary>
	void Update () 
    {
        #region ZDARZENIA KLIKNIĘĆ i całej gry
        // Both a paused game and an open help screen freeze the timer and the input.
        if (Time.timeScale == 0.0f || showingHelp)
            return;

        // The clock starts with the first stroke, not when the game opens.
        if (gameIsStarted)
            timeToAnswer -= Time.deltaTime;

        // When time runs out, the game always ends, as a win or a loss depending on the percentage
        // reached.
        if (timeToAnswer <= 0)
        {
            if (LookIfWin())
            {
                onWin();
            }
            else
            {
                onLose();
            }
        }
        else
        {
            recalculateTimeShow();


            //Sprawdzamy, czy mamy trzymany przycisk myszki
            if (Input.touches.Length > 0)
            {

                //Sprawdzamy czy klikamy
                if (!mouseDown)
                {
                    LeanFinger finger = null;
                    if (LeanTouch.Fingers.Count > 0) finger = LeanTouch.Fingers[0];
                    if (finger != null)
                    {
                        GameObject lineObject = (GameObject)GameObject.Instantiate(lineRendererPrefab);
                        lineObject.transform.SetParent(_tMainImage);
                        // The stroke lines are placed on layer 9.
                        lineObject.layer = 9;
                        lineRenderers.Add(lineObject.GetComponent<LineRenderer>());
                        currentLineRendererID = lineRenderers.Count - 1;
                        mouseDown = true;

                        if (!gameIsStarted)
                        {
                            gameIsStarted = true;
                        }

                        lastSnapshotCount = 0;
                    }
                }
                else
                {
                    if (currentLineRendererID >= 0)
                    {
                        LeanFinger finger = null;
                        if (LeanTouch.Fingers.Count > 0) finger = LeanTouch.Fingers[0];
                        // If the snapshot count drops, the finger has lifted or a new one has
                        // started, so the stroke is closed.
                        if (finger != null && finger.Snapshots.Count >= lastSnapshotCount)
                        {
                            lastSnapshotCount = finger.Snapshots.Count;
                            lineRenderers[currentLineRendererID].SetVertexCount(lastSnapshotCount);
                            for (int i = 0; i < lastSnapshotCount; i++)
                            {
                                if (finger.Snapshots[i] != null)
                                {
                                    // Snapshots are projected 6 units in front of the game camera.
                                    // The drawing collider follows the last snapshot, which is
                                    // where point triggers fire.
                                    Vector3 snapshotPosition = finger.Snapshots[i].GetWorldPosition(6.0f, player.gameCamera);
                                    lineRenderers[currentLineRendererID].SetPosition(i, snapshotPosition);
                                    _tDrawingCollider.position = new Vector3(snapshotPosition.x, snapshotPosition.y, _tDrawingCollider.position.z);
                                }
                            }
                        }
                        else
                        {
                            mouseDown = false;
                            // A stroke with no drawn vertices is taken out of the list.
                            if (lastSnapshotCount == 0)
                                lineRenderers.RemoveAt(currentLineRendererID);
                        }
                    }
                }
            }
            else
            {
                mouseDown = false;

                // Lifting the finger can end the game early if the target has already been
                // reached.
                if (LookIfWin())
                {
                    onWin();
                }
            }
        }
        #endregion
	}

    /// <summary>
    /// Metoda wołana przez pojedyncze punkty
    /// </summary>
    public void CompletePoint()
    {
        currentPoints++;
        // The share of points collected: for example, 3 of 8 points gives 0.375.
        currentPercent = (float)currentPoints / points.Length;
        recalculatePercentShow();
    }

    /// <summary>
    /// Metoda oceniająca wygraną
    /// </summary>
    protected bool LookIfWin()
    {
        if (currentPercent >= targetPercent)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Metoda wywoływana w momencie przegrywania
    /// </summary>
    public void onLose()
    {
        closeGame(true);
    }

    /// <summary>
    /// Metoda wywoływana w momencie wygrywania
    /// </summary>
    public void onWin()
    {
        // Zero or below means no search message is sent.
        if (searchIdentifierAfterWin > 0)
            player.SendSearchMessage(player.translator.searchWords[searchIdentifierAfterWin], Vector3.zero);

        player.SendInfoMessage(player.translator.systemWords[3], false);
        activeObject.afterSucces(true);
        closeGame(true);
    }

    /// <summary>
    /// Użycie przycisku zamknięcia gry
    /// </summary>
    public void UseButtonClose()
    {
        if (showingHelp)
            HideHelp();
        else
            closeGame(true);
    }

    /// <summary>
    /// METoda uruchamająca pomoc
    /// </summary>
    public void ShowHelp()
    {
        if (!showingHelp)
        {
            showingHelp = true;
            closeButton.SetActive(false);
            helpButton.SetActive(false);
            skipButton.SetActive(false);
            infoLayer.SetActive(false);
            player.playerInterface.systemInterface.SetActive(false);
            helpContainer.SetActive(true);
            // timeScale 0 pauses time-based updates while the help is shown. HideHelp sets it back
            // to 1.
            Time.timeScale = 0.0f;
            // Clearing this makes the first touch after help start a new stroke.
            mouseDown = false;
            player.playerMenu.PlayButtonSound();
        }
    }
    /// <summary>
    /// METoda wyłączająca pomoc
    /// </summary>
    public void HideHelp()
    {
        if (showingHelp)
        {
            showingHelp = false;
            closeButton.SetActive(true);
            helpButton.SetActive(true);
            skipButton.SetActive(true);
            infoLayer.SetActive(true);
            player.playerInterface.systemInterface.SetActive(true);
            helpContainer.SetActive(false);
            Time.timeScale = 1.0f;
            mouseDown = false;
            player.playerMenu.PlayButtonSound();
        }
    }
}
