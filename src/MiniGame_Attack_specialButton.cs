using UnityEngine;

/// <summary>
/// Base special button: it places itself, runs its timing animation, and destroys itself when used
/// or missed. Subclasses add the effect before calling the base UseButton.
/// </summary>
public class MiniGame_Attack_specialButton : MonoBehaviour 
{
    /// <summary>
    /// ID przeciwnika
    /// </summary>
    [HideInInspector]
    public int enemyID;
    /// <summary>
    /// Referencja do skryptu wywołującego przycisk
    /// </summary>
    [HideInInspector]
    public MiniGame_Attack_core coreScript;
	
    /// <summary>
    /// Metoda przygotowawcza dla przycisku specjalnego
    /// </summary>
    /// <param name="coreScript"></param>
    /// <param name="enemyID"></param>
    /// <param name="posX"></param>
    /// <param name="posY"></param>
    public virtual void PrepareButton(MiniGame_Attack_core coreScript, int enemyID, float posX, float posY, float duration)
    {
        this.coreScript = coreScript;
        this.enemyID = enemyID;
        // posX and posY are anchored coordinates inside the parent canvas.
        RectTransform myRect = this.gameObject.GetComponent<RectTransform>();
        myRect.anchoredPosition = new Vector2(posX, posY);
        myRect.localScale = new Vector3(1f, 1f, 1f);

        Animator myAnim = this.GetComponent<Animator>();
        // Turning the Animator off and on again restarts its animation for this use.
        myAnim.enabled = false;
        myAnim.enabled = true;
        // The animation lasts `duration` seconds: a duration of 0.5 gives speed 2.
        myAnim.speed = 1f / duration;
    }
    /// <summary>
    /// Metoda wywoływana w momencie wykonania się przycisku
    /// </summary>
    public virtual void UseButton()
    {
        // Subclasses call this last, after starting their effect.
        DestroyThisButton();
    }
    /// <summary>
    /// Metoda wywoływana w momencie nieudanego specjala
    /// </summary>
    public virtual void MissEnemy()
    {
        DestroyThisButton();
    }
    /// <summary>
    /// Metoda odpowiadająca za uniceniania przycisu
    /// </summary>
    protected void DestroyThisButton()
    {
        Destroy(this.gameObject);
    }
}
