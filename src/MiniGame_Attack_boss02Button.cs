/*
 * Drives a boss attack button that the player must tap repeatedly. PrepareButton centres it in the
 * spawn bounds from MiniGame_Attack_core, plays its Animator over the given duration and shows a
 * countdown from 15. Each MissPlayer call lowers the count and feeds the critical bar. At zero it
 * reports a miss to the core and removes the button. AttackPlayer instead damages the player at
 * 2.5 times, drops blood at the button's spot and removes it.
 */
using UnityEngine;

using UnityEngine.UI;

public class MiniGame_Attack_boss02Button : MonoBehaviour 
{
    [HideInInspector]
    public int enemyID;
    [HideInInspector]
    public MiniGame_Attack_core coreScript;

    public GameObject bloodPrefab;

    public Text clickCounterText;
    
    protected GameObject myGO;
    protected Vector2 position = new Vector2(0f, 0f);

    /// <summary>
    /// Taps still needed; each MissPlayer call takes one, and the text is refreshed from it.
    /// </summary>
    protected int toHitCounter = 15;
    protected Vector3 scaleVector = new Vector3(1.5f, 1.5f, 1.5f);
     
    public void PrepareButton(MiniGame_Attack_core coreScript, int enemyID, float duration)
    {
        myGO = gameObject;
        this.coreScript = coreScript;
        this.enemyID = enemyID;
        RectTransform rectTransform = myGO.GetComponent<RectTransform>();
        // The centre is _rCanvasSize x plus half its width: with x 50 and width 750 that gives
        // 425. Y is worked out the same way.
        float posX = (coreScript._rCanvasSize.width / 2) + coreScript._rCanvasSize.x;
        float posY = (coreScript._rCanvasSize.height / 2) + coreScript._rCanvasSize.y;
        rectTransform.anchoredPosition = new Vector2(posX, posY);
        rectTransform.localScale = new Vector3(1f, 1f, 1f);
        position.Set(posX, posY);

        // turn off and on Animator to reset animation data
        Animator anim = GetComponent<Animator>();
        anim.enabled = false;
        anim.enabled = true;
        // A duration of 2 gives speed 0.5, so a one-second clip lasts two seconds.
        anim.speed = 1f / duration;

        clickCounterText.text = toHitCounter.ToString("0");
    }

    public void AttackPlayer()
    {
        if (coreScript != null)
        {
            coreScript.player.PunchCombatCamera(0.5f);
            coreScript.hitPlayer(enemyID, 2.5f);
            GameObject bloodObject = (GameObject)GameObject.Instantiate(bloodPrefab, Vector3.zero, Quaternion.identity);
            bloodObject.transform.SetParent(coreScript.myGameObject.transform);
            // As first sibling, the blood is drawn behind the other UI children of the game
            // object.
            bloodObject.transform.SetAsFirstSibling();
            RectTransform rectTransform = bloodObject.GetComponent<RectTransform>();
            rectTransform.anchoredPosition = new Vector2(position.x, position.y);
            rectTransform.localScale = new Vector3(1f, 1f, 1f);
        }

        DestroyThisButton();
    }

    public void MissPlayer()
    {
        // Every tap, final or not, adds specialAttack_Chance to the critical bar.
        toHitCounter--;

        if (toHitCounter <= 0)
        {
            if (coreScript != null)
            {
                coreScript.missPlayer(enemyID);
                coreScript.IncreaseCriticalBar(coreScript.player.playerStats.specialAttack_Chance);
            }
            DestroyThisButton();
        }
        else
        {
            if(coreScript != null)
                coreScript.IncreaseCriticalBar(coreScript.player.playerStats.specialAttack_Chance);
            
            clickCounterText.text = toHitCounter.ToString("0");
            iTween.PunchScale(myGO, scaleVector, 0.25f);
        }
    }

    public void DestroyThisButton()
    {
        Destroy(myGO);
    }
}
