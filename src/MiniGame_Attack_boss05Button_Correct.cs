using UnityEngine;

/// <summary>
/// Boss swipe prompt. Swiping in the arrow's direction dodges and hurts the enemy. A long enough
/// swipe in any other direction hits the player. Either outcome destroys the button.
/// </summary>
public class MiniGame_Attack_boss05Button_Correct : MonoBehaviour
{
    /// <summary>
    /// Minimalna zmiana kierunku wymagana do stwierdzenia gestu
    /// </summary>
    protected float MIN_DELTA_SWIPE;


    protected Boss_05_hammer hammerBoss;

    /// <summary>
    /// ID atakującego przeciwnika
    /// </summary>
    [HideInInspector]
    public int enemyID;
    /// <summary>
    /// Referencja do skryptu CORE ataku na staruszka
    /// </summary>
    [HideInInspector]
    public MiniGame_Attack_core coreScript;

   
    public GameObject bloodPrefab;


    /// <summary>
    /// Wskazanie na sam obiekt
    /// </summary>
    protected GameObject myGO;
    /// <summary>
    /// Obraz strzałki
    /// </summary>
    public Transform _tArrow;
    /// <summary>
    /// Kierunek gestu
    /// </summary>
    protected Direction swipeDirection;
    /// <summary>
    /// Czy aktuealnie trzymamy przycisk?
    /// </summary>
    protected bool mouseDown = false;
    /// <summary>
    /// Czy ta kontrola już się skończyła?
    /// </summary>
    protected bool gestureDone = false;
    /// <summary>
    /// Aktualna pozycja zaczepiania
    /// </summary>
    protected Vector2 position = new Vector2(0f, 0f);
    /// <summary>
    /// Wektor startowy przeciągnięcia
    /// </summary>
    protected Vector2 startVector = new Vector2(0f, 0f);

    /// <summary>
    /// Metoda przygotowawcza dla przycisku
    /// </summary>
    /// <param name="coreScript"></param>
    public void PrepareButton(MiniGame_Attack_core coreScript, int enemyID, float duration, Boss_05_hammer hammerBoss)
    {
        // This must run before any swipe is read, because Update compares against MIN_DELTA_SWIPE
        // and uses hammerBoss when the player is hit.
        this.hammerBoss = hammerBoss;
        // A swipe must cover a third of the screen width on one axis, for example 360 px on a 1080
        // px wide screen.
        MIN_DELTA_SWIPE = Screen.width / 3f;

        myGO = this.gameObject;
        this.coreScript = coreScript;
        this.enemyID = enemyID;
        RectTransform myRect = myGO.GetComponent<RectTransform>();
        // Centre of the core canvas rectangle. The button and any later blood splash are placed
        // here.
        float x = coreScript._rCanvasSize.width / 2 + coreScript._rCanvasSize.x;
        float y = coreScript._rCanvasSize.height / 2 + coreScript._rCanvasSize.y;
        myRect.anchoredPosition = new Vector2(x,y);
        myRect.localScale = new Vector3(1f, 1f, 1f);
        position.Set(x, y);

        Animator myAnim = this.GetComponent<Animator>();
        // Turning the Animator off and on again restarts it, so a reused button does not continue
        // a half-played animation.
        myAnim.enabled = false;
        myAnim.enabled = true;
        // The animation plays in `duration` seconds: a duration of 2 gives speed 0.5, so a
        // one-second clip takes two. A duration of zero gives an infinite speed.
        myAnim.speed = 1f / duration;

        // The integer upper bound is exclusive, so this picks one of the first four Direction
        // values.
        swipeDirection = (Direction)Random.Range(0, 4);

        // The arrow sprite points right at zero rotation, and each case turns it to face the
        // chosen direction.
        switch (swipeDirection)
        {
            case Direction.left:
                _tArrow.localRotation = Quaternion.Euler(0, 0, 180);
                break;
            case Direction.top:
                _tArrow.localRotation = Quaternion.Euler(0, 0, 90);
                break;
            case Direction.right:
                _tArrow.localRotation = Quaternion.Euler(0, 0, 0);
                break;
            case Direction.bottom:
                _tArrow.localRotation = Quaternion.Euler(0, 0, 270);
                break;
        }
    }
	
	/// <summary>
    /// Metoda aktualizująca zachodzące zdarzenia gestów
	/// </summary>
	void Update () 
    {
        //Sprawdzamy, czy mamy trzymany przycisk myszki
        if (Input.touches.Length > 0)
        {
            //Sprawdzamy, czy przycisk myszki został wciśnięty
            if (!mouseDown)
            {
                //Oznaczamy przycisk jako wciśnięty
                startVector.Set(Input.mousePosition.x, Input.mousePosition.y);
                // The first frame of a touch only records the start point. Deltas are measured
                // from the next frame onward.
                mouseDown = true;
            }
            //Skoro jest już wciśnięty powinniśmy lookać po zdarzenia gestów
            else
            {
                if (!gestureDone)
                {
                    // On mobile, Unity feeds the first touch into mousePosition, so these deltas
                    // follow the first finger.
                    float delta = Input.mousePosition.x - startVector.x;

                    // The axes are tested in a fixed order: right, left, up, down. A diagonal
                    // swipe counts as horizontal once its x distance reaches the threshold.
                    if (delta >= MIN_DELTA_SWIPE)
                    {
                        if (swipeDirection == Direction.right)
                            MissPlayer();
                        else
                            AttackPlayer();
                    }
                    else
                    {
                        if (delta <= -MIN_DELTA_SWIPE)
                        {
                            if (swipeDirection == Direction.left)
                                MissPlayer();
                            else
                                AttackPlayer();
                        }
                        else
                        {
                            delta = Input.mousePosition.y - startVector.y;

                            if (delta >= MIN_DELTA_SWIPE)
                            {
                                if (swipeDirection == Direction.top)
                                    MissPlayer();
                                else
                                    AttackPlayer();
                            }
                            else
                            {
                                if (delta <= -MIN_DELTA_SWIPE)
                                {
                                    if (swipeDirection == Direction.bottom)
                                        MissPlayer();
                                    else
                                        AttackPlayer();
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // Releasing every finger re-arms the check, so the next touch takes a new start point.
            if (mouseDown)
            {
                mouseDown = false;
                gestureDone = false;
            }
        }
	}

    /// <summary>
    /// Metoda wywoływana w momencie wykonania gestu na przycisku
    /// </summary>
    public void AttackPlayer()
    {
        if (coreScript != null)
        {
            // The boss is flagged before the player is damaged.
            hammerBoss.isUsingSpecialAbility = true;
            coreScript.hitPlayer(enemyID, 1.5f);
            //blood animation
            GameObject bloodObject = Instantiate(bloodPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            // The blood is parented to the core game object and sent to the back so it draws
            // behind the other attack UI.
            bloodObject.transform.SetParent(coreScript.myGameObject.transform);
            bloodObject.transform.SetAsFirstSibling();
            RectTransform bloodRect = bloodObject.GetComponent<RectTransform>();
            bloodRect.anchoredPosition = new Vector2(position.x, position.y);
            bloodRect.localScale = new Vector3(1f, 1f, 1f);
        }
        DestroyThisButton();
    }

    /// <summary>
    /// Metoda gdy pudłujemy uderzenie
    /// </summary>
    public void MissPlayer()
    {
        // With no core script, the button is still destroyed, but no damage is dealt.
        if (coreScript != null)
        {
            coreScript.hitEnemy(enemyID, 10f, false);
            // A dodge also fills the critical bar by four times the player's special attack
            // chance.
            coreScript.IncreaseCriticalBar(coreScript.player.playerStats.specialAttack_Chance * 4.0f);
        }

        DestroyThisButton();
    }

    /// <summary>
    /// Unniceniej przycisku
    /// </summary>
    public void DestroyThisButton()
    {
        Destroy(myGO);
    }
}
