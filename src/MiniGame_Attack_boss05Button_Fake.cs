using UnityEngine;

/// <summary>
/// Same rules as the Correct button: the player dodges by swiping the way the chosen direction
/// points. The difference is that the arrow is drawn turned 180 degrees from that direction, so the
/// player must swipe against it.
/// </summary>
public class MiniGame_Attack_boss05Button_Fake : MonoBehaviour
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
        this.hammerBoss = hammerBoss;
        // A swipe must cover a third of the screen width, for example 360 px when the screen is
        // 1080 px wide.
        MIN_DELTA_SWIPE = Screen.width / 3f;

        myGO = this.gameObject;
        this.coreScript = coreScript;
        this.enemyID = enemyID;
        RectTransform myRect = myGO.GetComponent<RectTransform>();
        // Centre of the core canvas rectangle. The button and any blood splash are placed here.
        float x = coreScript._rCanvasSize.width / 2 + coreScript._rCanvasSize.x;
        float y = coreScript._rCanvasSize.height / 2 + coreScript._rCanvasSize.y;
        myRect.anchoredPosition = new Vector2(x, y);
        myRect.localScale = new Vector3(1f, 1f, 1f);
        position.Set(x, y);

        Animator myAnim = this.GetComponent<Animator>();
        // Turning the Animator off and on again restarts its animation from the beginning.
        myAnim.enabled = false;
        myAnim.enabled = true;
        // The animation plays in `duration` seconds: a duration of 4 gives speed 0.25.
        myAnim.speed = 1f / duration;

        swipeDirection = (Direction)Random.Range(0, 4);

        // Each rotation is the opposite of the one in the Correct button, so the arrow points away
        // from the swipe that counts as a dodge.
        switch (swipeDirection)
        {
            case Direction.right:
                _tArrow.localRotation = Quaternion.Euler(0, 0, 180);
                break;
            case Direction.bottom:
                _tArrow.localRotation = Quaternion.Euler(0, 0, 90);
                break;
            case Direction.left:
                _tArrow.localRotation = Quaternion.Euler(0, 0, 0);
                break;
            case Direction.top:
                _tArrow.localRotation = Quaternion.Euler(0, 0, 270);
                break;
        }
    }

    /// <summary>
    /// Metoda aktualizująca zachodzące zdarzenia gestów
    /// </summary>
    void Update()
    {
        //Sprawdzamy, czy mamy trzymany przycisk myszki
        if (Input.touches.Length > 0)
        {
            //Sprawdzamy, czy przycisk myszki został wciśnięty
            if (!mouseDown)
            {
                //Oznaczamy przycisk jako wciśnięty
                startVector.Set(Input.mousePosition.x, Input.mousePosition.y);
                // The first frame of a touch only stores the start point. Movement is judged from
                // the following frames.
                mouseDown = true;
            }
            //Skoro jest już wciśnięty powinniśmy lookać po zdarzenia gestów
            else
            {
                if (!gestureDone)
                {
                    float delta = Input.mousePosition.x - startVector.x;

                    // Horizontal movement is checked before vertical, so a diagonal swipe that
                    // crosses the threshold on x is judged as left or right.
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
            // Once no finger is down, the next touch starts a new measurement.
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
            // The boss is flagged before the player takes damage.
            hammerBoss.isUsingSpecialAbility = true;
            coreScript.hitPlayer(enemyID, 1.5f);

            //blood animation
            GameObject bloodObject = Instantiate(bloodPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            // The blood is parented under the core object and sent to the back, behind the attack
            // UI.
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
        if (coreScript != null)
        {
            // A dodge deals 10 damage to the enemy and fills the critical bar by four times the
            // special attack chance.
            coreScript.hitEnemy(enemyID, 10f, false);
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
