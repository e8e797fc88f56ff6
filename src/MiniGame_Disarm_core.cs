using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Trap-disarm timing game: the pointer bounces between two force fields, and the player must stop
/// it inside the active field.
/// </summary>
public class MiniGame_Disarm_core : MiniGame_core 
{
    /// <summary>
    /// Referencja do skryptu pułapki
    /// </summary>
    protected ActiveObject_trap activeObject_trap;


    /// <summary>
    /// Wartość siły, która będzie używana do napędzania celownika
    /// </summary>
    [HideInInspector]
    public float forceValue;
    /// <summary>
    /// Szybkość, z którą będzie potem poruszał się celownik
    /// </summary>
    [HideInInspector]
    public float wskaznikMass;
    /// <summary>
    /// Wartość określająca rozmiar naszego aktywnego pola
    /// </summary>
    [HideInInspector]
    public float fieldSize;

    public MiniGame_Disarm_forceField leftField;
    public MiniGame_Disarm_forceField rightField;
    public GameObject wskaznikObject;
    public GameObject activeField;
    public RectTransform activeFieldCollider;
    public RectTransform backgroundField;

    /// <summary>
    /// Zmienna określająca czy wskaźnik jest w ustalnonym miejscu
    /// </summary>
    [HideInInspector]
    public bool wskaznikInField = false;


    public GameObject closeButton;

    /// <summary>
    /// Metoda wywoływana w momencie przygotowywania minigry
    /// </summary>
    public override void PrepareGame(bool useCameraAnimation, float startOffset = 0.0f)
    {
        player.actualMiniGame = this;

        // The pointer speed is the background width in world units times forceValue, so it crosses
        // the bar at the same relative rate at any scale.
        float pointerForce = (backgroundField.sizeDelta.x * backgroundField.lossyScale.x) * forceValue;
        player.playerInterface.ClearActiveObject();
        player.playerInterface.searchText_GO.SetActive(false);

        activeObject_trap = (ActiveObject_trap)activeObject;
        // The fields push in opposite directions: the left one sends the pointer right, the right
        // one sends it left.
        leftField.forceValue.Set(pointerForce, 0.0f);
        rightField.forceValue.Set(-pointerForce, 0.0f);
        wskaznikObject.GetComponent<Rigidbody2D>().mass = wskaznikMass;
        Image fieldImage = activeField.GetComponent<Image>();
        // fieldSize is the fraction of the bar covered by the active field, between 0 and 1.
        fieldImage.fillAmount = fieldSize;

        RectTransform rectField = activeField.GetComponent<RectTransform>();
        float maxSize = rectField.sizeDelta.y;
        float softBreak = maxSize * 0.10f; //10% marginesu aby aktywne pole zbyt blisko krańców (bo gracz może nie zdążyć zatrzymać strzałki które w końcu istnieją)
        float workingSize = maxSize * fieldSize;
        // For example, with maxSize 200 and fieldSize 0.3, workingSize is 60 and softBreak is 20,
        // so the field starts somewhere between 20 and 120 and keeps 20 units clear at each end.
        rectField.localPosition = new Vector3(rectField.localPosition.x, Random.Range(softBreak, maxSize - workingSize - softBreak), rectField.localPosition.z);

        // The collider's height is scaled to the visible filled part of the field.
        activeFieldCollider.localScale = new Vector2(activeFieldCollider.localScale.x, workingSize);
        // Moves the collider up by half its height so that it covers the filled part starting from
        // the field's bottom edge.
        activeFieldCollider.anchoredPosition = new Vector2(activeFieldCollider.anchoredPosition.x, workingSize / 2.0f);

        if (player.isTutorialEnabled)
        {
            // During the tutorial, the close button stays hidden until AfterCloseTutorial shows
            // it.
            closeButton.SetActive(false);
        }
        else
        {
            closeButton.SetActive(true);
        }

        // The initial velocity equals the push from the left field, so the pointer starts moving
        // right straight away.
        wskaznikObject.GetComponent<Rigidbody2D>().velocity = new Vector2(pointerForce, 0);
    }

    public override void AfterCloseTutorial()
    {
        closeButton.SetActive(true);
    }

    public void TryDisarm()
    {
        // The result depends only on overlap at the moment of the tap. The pointer's speed does
        // not matter.
        if (wskaznikInField)
        {
            //If is tutorial, set new board
            if (player.isTutorialEnabled)
            {
                player.levelManager.tutorial.ResumeCurrentBoard();
            }

            onWin();
        }
        else
        {
            onLose();
        }
    }

    /// <summary>
    /// Metoda wywoływana w momencie wywalenia gracza i aktywowania pułapki
    /// </summary>
    public void onLose()
    {
        player.SendInfoMessage(player.translator.systemWords[13], false);
        // A failed disarm sets the trap off before the game closes.
        activeObject_trap.ActivateTrap();
        closeGame(true);
    }

    /// <summary>
    /// Metoda wywoływana w momencie poprawnego rozbrojenia pułapki
    /// </summary>
    public void onWin()
    {
        player.SendInfoMessage(player.translator.systemWords[3], false);
        activeObject_trap.DisarmTrap();
        closeGame(true);
    }
}
