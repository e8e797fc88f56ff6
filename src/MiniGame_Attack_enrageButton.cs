/*
 * Turns on the enrage special in the attack core and shows its countdown widget on the game
 * canvas, then hands off to the base class, which destroys this button.
 */
using UnityEngine;

public class MiniGame_Attack_enrageButton : MiniGame_Attack_specialButton
{
    /// <summary>
    /// Użycie przycisku
    /// </summary>
    public override void UseButton()
    {
        coreScript.anySpecialActivated = true;
        coreScript.specialActivated[SpecialSkill.SPECIAL_ID_ENRAGE] = true;
        // The coroutine runs on coreScript, so destroying this button afterwards does not stop it.
        coreScript.StartCoroutine(coreScript.EnrageCounter());

        Player player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        GameObject specialCounter = (GameObject)Instantiate(player.playerStats.specialSkillCounters[SpecialSkill.SPECIAL_ID_ENRAGE], Vector3.zero, Quaternion.identity);
        Transform ts_counter = specialCounter.transform;
        ts_counter.SetParent(player.currentAttackGame._tGameCanvas);
        ts_counter.SetAsLastSibling();
        

        RectTransform myRect = specialCounter.GetComponent<RectTransform>();
        // Puts the counter below the anchor by 1.25 of its own height; a height of 80 gives y =
        // -100.
        myRect.anchoredPosition = new Vector2(0, -myRect.sizeDelta.y * 1.25f);
        myRect.localScale = new Vector3(1f, 1f, 1f);

        Animator myAnim = specialCounter.GetComponent<Animator>();
        myAnim.speed = 0.2f;        

        //Odsyłamy do rodzica
        base.UseButton();
    }
}
