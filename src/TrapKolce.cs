/*
 * Runs a spike trap cycle forever after timeOffset. A warning object shows for 1.5 s, the spike
 * animation plays forward, the trap stays live for about 1 s, then the animation plays backward
 * and the trap rests for timeInterval. A player already inside when the trap turns live is hit at
 * once, and one who enters while it is live is hit through SetPlayerInside. trapHitThisTime limits
 * this to one hit per live phase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class TrapKolce : ActiveObject
{
    protected const float TRAP_ACTIVATE_TIME = 0.1f;
    protected const float TRAP_WARNING_TIME = 1.5f;
    protected const float TRAP_ACTIVE_TIME = 1f;
    
    public Animation trapAnimation;
    public GameObject warningObject;

    public float timeOffset;
    public float timeInterval;
    public float trapPower;

    protected bool trapIsActive;
    protected bool playerIsInside;
    protected bool trapHitThisTime;

    void Start()
    {
        warningObject.SetActive(false);
        StartCoroutine(KolceInterval());
    }

    protected IEnumerator KolceInterval()
    {
        yield return new WaitForSeconds(timeOffset);

        while(true)
        {
            warningObject.SetActive(true);
            yield return new WaitForSeconds(TRAP_WARNING_TIME);
            warningObject.SetActive(false);

            trapAnimation["kolce"].speed = 1f;
            // Rewinding to 0 at speed 1 plays the clip forward from the start. The later speed of
            // -1 from time 1 plays it back to closed.
            trapAnimation["kolce"].normalizedTime = 0f;
            trapAnimation.Play();
            yield return new WaitForSeconds(TRAP_ACTIVATE_TIME);
            trapIsActive = true;
            trapHitThisTime = false;

            if (playerIsInside)
            {
                HitPlayer();
            }

            yield return new WaitForSeconds(TRAP_ACTIVE_TIME);

            trapAnimation["kolce"].speed = -1f;
            trapAnimation["kolce"].normalizedTime = 1f;
            trapAnimation.Play();
            yield return new WaitForSeconds(TRAP_ACTIVATE_TIME);
            trapIsActive = false;
            yield return new WaitForSeconds(timeInterval);
        }
    }

    protected void HitPlayer()
    {
        trapHitThisTime = true;

        player.playerStats.MakeDamage(trapPower);
        // The stun, hit animation and sound are skipped if this hit killed the player.
        if (!player.playerStats.isDead)
        {
            player.playerActions.StopMove(false);
            player.playerActions.PlaySingleAnimation("Hit", 0.4f);
            MasterAudio.PlaySound("Male Voice A 1 (attack)", 0.7f);
        }
    }

    public void SetPlayerInside()
    {
        playerIsInside = true;
        if (trapIsActive && !trapHitThisTime)
        {
            HitPlayer();
        }
    }

    public void SetPlayerOutside()
    {
        playerIsInside = false;
    }
}
