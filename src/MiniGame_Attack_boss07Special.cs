using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


/// <summary>
/// Ordered-tap special: the buttons show the numbers 1 to 6 in shuffled order and must be tapped in
/// ascending order. One wrong tap ends the game as a miss.
/// </summary>
public class MiniGame_Attack_boss07Special : MonoBehaviour
{
    protected Player player;
    /// <summary>
    /// Referencja do skryptu wywołującego przycisk
    /// </summary>
    protected MiniGame_Attack_core coreScript;
    /// <summary>
    /// Referencja do bossa
    /// </summary>
    protected Boss_07_cedric bossScript;
    /// <summary>
    /// ID przeciwnika
    /// </summary>
    protected int enemyID;


    public Animator counterAnimator;

    public Text infoText;
    /// <summary>
    /// Tablica obiektów przycisków mini gry
    /// </summary>
    public GameObject[] buttonObjects;
    /// <summary>
    /// Tablica przycisków mini gry
    /// </summary>
    public Text[] buttonTexts;

    /// <summary>
    /// Tablica kolejności wybierania przycisków
    /// </summary>
    protected int[] buttonOrder;
    /// <summary>
    /// Aktualny ID oczekiwanego przycisku do klikania
    /// </summary>
    protected int actualOrderIndex = 1;
	
    /// <summary>
    /// Metoda przygotowawcza mini gry specjalnej
    /// </summary>
    /// <param name="bossScript"></param>
    /// <param name="coreScript"></param>
    /// <param name="enemyID"></param>
    /// <param name="duration"></param>
	public void PrepareButton(Boss_07_cedric bossScript, MiniGame_Attack_core coreScript, int enemyID, float duration)
    {
        // The counter animation runs for `duration` seconds.
        counterAnimator.speed = 1 / duration;

        this.bossScript = bossScript;
        this.coreScript = coreScript;
        this.enemyID = enemyID;
        RectTransform myRect = this.gameObject.GetComponent<RectTransform>();
        float x = coreScript._rCanvasSize.width / 2 + coreScript._rCanvasSize.x;
        float y = coreScript._rCanvasSize.height / 2 + coreScript._rCanvasSize.y;
        myRect.anchoredPosition = new Vector2(x, y);
        myRect.localScale = new Vector3(1f, 1f, 1f);


        // Each entry holds the number shown on the matching button. If there are more than six
        // buttons, the extra entries stay 0, so those buttons can never match.
        buttonOrder = new int[buttonTexts.Length];
        List<int> numberPool = new List<int>(6);

        for (int i = 1; i <= 6; i++)
        {
            numberPool.Add(i);
        }

        // Shuffle without repeats: each pick removes the number from the pool, so no two buttons
        // share a number.
        for (int i = 0; numberPool.Count > 0 && i < buttonTexts.Length; i++)
        {
            int index = Random.Range(0, numberPool.Count);
            buttonOrder[i] = numberPool[index];
            buttonTexts[i].text = numberPool[index].ToString("0");
            numberPool.RemoveAt(index);
        }
        numberPool = null;
    }

    /// <summary>
    /// Metoda wywoływana w momencie zakończenia powodzeniem mini gry
    /// </summary>
    public void AttackEnemy()
    {
        coreScript.onWin_AttackGame();
        bossScript.afterSucces(true);
        DestroyThisButton();
    }

    /// <summary>
    /// Metoda uniceniająca przycisk
    /// </summary> 
    protected void DestroyThisButton()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Metoda wywoływana w momencie nieudanego zaatakowania przeciwnika
    /// </summary>
    public void MissEnemy()
    {
        // A miss lets the boss pick its next health value before the player is told of the
        // failure.
        bossScript.GenerateNextHealthValue();
        
        // The player is looked up lazily, on the first miss only.
        if (player == null)
            player = ActiveObject.player;

        player.SendInfoMessage(player.translator.systemWords[13], false);

        DestroyThisButton();
    }

    /// <summary>
    /// Called with the button's index into buttonObjects and buttonOrder.
    /// </summary>
    public void UseButton(int buttonID)
    {
        // A destroyed button compares equal to null in Unity, so tapping the same button twice is
        // ignored.
        if (buttonObjects[buttonID] != null)
        {
            // actualOrderIndex starts at 1, so the button showing "1" must be tapped first.
            if (actualOrderIndex == buttonOrder[buttonID])
            {
                actualOrderIndex++;                

                // Winning takes as many correct taps as there are buttons; for example, a sixth
                // correct tap pushes the index to 7.
                if (actualOrderIndex > buttonTexts.Length)
                    AttackEnemy();
            }
            else
            {
                MissEnemy();
            }

            Destroy(buttonObjects[buttonID]);
        }
    }
}
