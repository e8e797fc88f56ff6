/*
 * Turns on the terror special in the attack core, shows its countdown widget, and removes the
 * defense buttons before the base class destroys this button.
 */
using UnityEngine;

public class MiniGame_Attack_terrorButton : MiniGame_Attack_specialButton
{
    /// <summary>
    /// Metoda wywoływana w momencie użycia przycisku
    /// </summary>
    public override void UseButton()
    {
        coreScript.anySpecialActivated = true;
        coreScript.specialActivated[SpecialSkill.SPECIAL_ID_TERROR] = true;
        coreScript.StartCoroutine(coreScript.TerrorCounter());

        Player player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        GameObject specialCounter = (GameObject)Instantiate(player.playerStats.specialSkillCounters[SpecialSkill.SPECIAL_ID_TERROR], Vector3.zero, Quaternion.identity);
        Transform ts_counter = specialCounter.transform;
        ts_counter.SetParent(player.currentAttackGame._tGameCanvas);
        ts_counter.SetAsLastSibling();


        RectTransform myRect = specialCounter.GetComponent<RectTransform>();
        myRect.anchoredPosition = new Vector2(0, -myRect.sizeDelta.y * 1.25f);
        myRect.localScale = new Vector3(1f, 1f, 1f);

        Animator myAnim = specialCounter.GetComponent<Animator>();
        // Stretches the counter animation over the terror duration; a duration of 5 gives a speed
        // of 0.2, five times slower than normal.
        myAnim.speed = 1f / SpecialSkill.TERROR_DURATION;

        //Niszczymy wszystkie przyciski obrony
        GameObject[] atackButtons = GameObject.FindGameObjectsWithTag("AttackButton");
        for (int i = 0; i < atackButtons.Length; i++)
        {
            // Only objects tagged as attack buttons that also carry a defense-button component are
            // destroyed; all other attack buttons stay.
            if (atackButtons[i].GetComponent<MiniGame_Attack_defenseButton>())
            {
                Destroy(atackButtons[i]);
            }
        }

        base.UseButton();
    }
}
