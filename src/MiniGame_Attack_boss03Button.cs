/*
 * Runs a four-swipe sequence for the third boss. PrepareButton picks four random directions and
 * turns one arrow per step, and Update reads touch drags and judges each one against the current
 * step. A correct swipe shows a message. On the fourth step it strikes the enemy and removes the
 * button; on earlier steps it shrinks that step's container, then punches the next and disables
 * the finished one through iTween callbacks. A wrong swipe only shows another message, so the
 * player retries the same step. On success, or when a miss arrives through MissEnemy, the boss
 * summons skeletons unless it is dead.
 */
using UnityEngine;

using UnityEngine.UI;

public class MiniGame_Attack_boss03Button : MonoBehaviour 
{
    /// <summary>
    /// Drag distance in pixels needed on either axis, set in PrepareButton to a third of the screen
    /// width, e.g. 360 on a 1080-wide screen.
    /// </summary>
    protected float MIN_DELTA_SWIPE;    

    [HideInInspector]
    public int enemyID;
    protected MiniGame_Attack_core coreScript;
    protected Boss_03_skeletonKing bossScript;

    public Text swipeText;

    public GameObject infoGO;
    protected Text infoText;

    public Animator counterAnimator;
    
    protected GameObject myGO;

    /// <summary>
    /// Step being judged, from 0 to 3; only CorrectSwipe moves it forward.
    /// </summary>
    protected int currentSwipeIndex = 0;

    public GameObject[] swipeContainers;
    public Transform[] swipeArrows;

    /// <summary>
    /// mouseDown marks a touch in progress whose start point is recorded; gestureDone stops further
    /// judging until all touches lift.
    /// </summary>
    protected bool mouseDown = false;
    protected bool gestureDone;

    protected Vector2 position = new Vector2(0f, 0f);
    protected Direction[] swipeDirections = new Direction[4];

    protected Vector2 startVector = new Vector2(0f, 0f);

    public void PrepareButton(Boss_03_skeletonKing bossScript, MiniGame_Attack_core coreScript, int enemyID, float duration)
    {
        // The countdown animation plays at 1/duration, e.g. duration 4 gives speed 0.25, so its
        // timing matches the given duration.
        counterAnimator.speed = 1f / duration;

        infoText = infoGO.GetComponent<Text>();
        infoGO.SetActive(false);

        MIN_DELTA_SWIPE = Screen.width / 3f;

        myGO = gameObject;
        this.bossScript = bossScript;
        this.coreScript = coreScript;
        this.enemyID = enemyID;
        RectTransform rectTransform = myGO.GetComponent<RectTransform>();
        float posX = (coreScript._rCanvasSize.width / 2) + coreScript._rCanvasSize.x;
        float posY = (coreScript._rCanvasSize.height / 2) + coreScript._rCanvasSize.y;
        rectTransform.anchoredPosition = new Vector2(posX, posY);
        rectTransform.localScale = new Vector3(1f, 1f, 1f);
        position.Set(posX, posY);

        // set text
        swipeText.text = coreScript.player.translator.systemWords[20];

        // Directions are drawn independently, so repeats are allowed. Arrow angles follow z
        // rotation: right 0, top 90, left 180, bottom 270.
        Direction randomDirection;
        for (int i = 0; i < 4; i++)
        {
            randomDirection = (Direction)Random.Range(0, 4);
            swipeDirections[i] = randomDirection;
            switch (randomDirection)
            {
                case Direction.left:
                    swipeArrows[i].localRotation = Quaternion.Euler(0f, 0f, 180f);
                    break;
                case Direction.top:
                    swipeArrows[i].localRotation = Quaternion.Euler(0f, 0f, 90f);
                    break;
                case Direction.right:
                    swipeArrows[i].localRotation = Quaternion.Euler(0f, 0f, 0f);
                    break;
                case Direction.bottom:
                    swipeArrows[i].localRotation = Quaternion.Euler(0f, 0f, 270f);
                    break;
            }
        }
    }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            // The first frame of a touch only records the start point; later frames measure the
            // drag from it.
            if (!mouseDown)
            {
                startVector.Set(Input.mousePosition.x, Input.mousePosition.y);
                mouseDown = true;
            }
            else if(!gestureDone)
            {
                // Horizontal distance is tested before vertical, so a drag that crosses the
                // threshold on both axes in the same frame counts as left or right.
                float deltaX = Input.mousePosition.x - startVector.x;

                if (deltaX >= MIN_DELTA_SWIPE)
                {
                    if (swipeDirections[currentSwipeIndex] == Direction.right)
                    {
                        CorrectSwipe();
                    }
                    else
                    {
                        UncorrectSwipe();
                    }
                       
                    // Returning ends this frame's check, and gestureDone blocks further judging
                    // until release.
                    return;
                }

                if (deltaX <= -MIN_DELTA_SWIPE)
                {
                    if (swipeDirections[currentSwipeIndex] == Direction.left)
                    {
                        CorrectSwipe();
                    }
                    else
                    {
                        UncorrectSwipe();
                    }

                    return;
                }     

                float deltaY = Input.mousePosition.y - startVector.y;

                if (deltaY >= MIN_DELTA_SWIPE)
                {
                    if (swipeDirections[currentSwipeIndex] == Direction.top)
                    {
                        CorrectSwipe();
                    }
                    else
                    {
                        UncorrectSwipe();
                    }

                    return;
                }

                if (deltaY <= -MIN_DELTA_SWIPE)
                {
                    if (swipeDirections[currentSwipeIndex] == Direction.bottom)
                    {
                        CorrectSwipe();
                    }
                    else
                    {
                        UncorrectSwipe();
                    }

                    return;
                }     
            }
        }
        else
        {
            // Releasing resets both flags, so the next touch starts a new gesture.
            if (mouseDown)
            {
                mouseDown = false;
                gestureDone = false;
            }
        }
    }

    /// <summary>
    /// With four steps, only index 3 triggers the attack. Other steps start the shrink tween, whose
    /// callback chain later hides that step's container.
    /// </summary>
    protected void CorrectSwipe()
    {
        gestureDone = true;

        infoText.text = coreScript.player.translator.systemWords[21];
        infoGO.SetActive(true);

        if (currentSwipeIndex == swipeDirections.Length - 1)
        {
            AttackEnemy();
        }
        else
        {
            iTween.ScaleTo(swipeContainers[currentSwipeIndex], iTween.Hash("scale", Vector3.zero, "time", 0.3f,
                "oncompletetarget", myGO, "oncomplete", "AfterScaleContainer", "oncompleteparams", currentSwipeIndex));

            // The index goes up after the tween is started, so the tween callback gets the old
            // index through oncompleteparams.
            currentSwipeIndex++;
        }
    }

    /// <summary>
    /// Called by name from iTween on this object. It punches the container at the index
    /// CorrectSwipe already advanced, and passes the shrunk one's index on to DisableContainer.
    /// </summary>
    protected void AfterScaleContainer(int thatSwipeIndex)
    {
        iTween.PunchScale(swipeContainers[currentSwipeIndex], iTween.Hash("amount", new Vector3(1.5f, 1.5f, 1.5f), "time", 1f,
            "oncompletetarget", myGO, "oncomplete", "DisableContainer", "oncompleteparams", thatSwipeIndex));
    }

    protected void DisableContainer(int thatSwipeIndex)
    {
        swipeContainers[thatSwipeIndex].SetActive(false);
    }

    /// <summary>
    /// Strikes with power modifier 10 and no stamina cost, and adds four times specialAttack_Chance
    /// to the critical bar, e.g. 0.05 gives 0.2.
    /// </summary>
    public void AttackEnemy()
    {
        if (coreScript != null)
        {
            coreScript.hitEnemy(enemyID, 10f, false);
            coreScript.IncreaseCriticalBar(coreScript.player.playerStats.specialAttack_Chance * 4);
        }

        if (bossScript != null)
        {
            if(!bossScript.enemyStats.isDead)
                bossScript.SummonSkeletons();
        }

        DestroyThisButton();
    }

    /// <summary>
    /// A wrong swipe leaves currentSwipeIndex unchanged.
    /// </summary>
    protected void UncorrectSwipe()
    {
        gestureDone = true;

        infoText.text = coreScript.player.translator.systemWords[22];
        infoGO.SetActive(true);
    }

    public void TurnOffInfo()
    {
        infoGO.SetActive(false);
    }

    protected void DestroyThisButton()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Ends the button without damaging the enemy; MiniGame_Attack_boss03Counter.UseMiss reaches
    /// it.
    /// </summary>
    public void MissEnemy()
    {
        if (bossScript != null)
        {
            if (!bossScript.enemyStats.isDead)
                bossScript.SummonSkeletons();
        }

        DestroyThisButton();
    }
}
