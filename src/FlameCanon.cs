/*
 * Runs a flame trap that alternates off and on phases forever after an initial timeOffset delay,
 * each phase lasting TIME_TO_ACTIVATE plus timeInterval seconds. The coroutine sets trapIsActive,
 * and Update combines it with playerIsInside, which a trigger component sets, to deal frame-scaled
 * damage and play the wounded sound once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class FlameCanon : ActiveObject
{
    protected const float TIME_TO_ACTIVATE = 0.2f;

    public ParticleSystem particle;
    public float timeOffset;
    public float timeInterval;
    public float trapPower;

    protected bool trapIsActive;
    protected bool playerIsInside;
    protected bool audioWasPlayed;

    public GameObject lightObject;

    void Start()
    {
        StartCoroutine(CanonInterval());
        // With timeInterval 2, the light's animation runs at half speed.
        lightObject.GetComponent<Animator>().speed = 1f / timeInterval;
        lightObject.SetActive(false);
    }

    void Update()
    {
        if (playerIsInside && trapIsActive)
        {
            if (!audioWasPlayed)
            {
                audioWasPlayed = true;
                MasterAudio.PlaySound("Male Voice A 4 (wounded)", 0.7f);
            }
            // Damage is scaled by frame time: trapPower 10 at 60 fps gives about 0.17 per frame,
            // or about 10 over a second.
            player.playerStats.MakeDamage(trapPower * Time.deltaTime);
        }
    }

    protected IEnumerator CanonInterval()
    {
        yield return new WaitForSeconds(timeOffset);

        while (true)
        {
            particle.Stop();
            yield return new WaitForSeconds(TIME_TO_ACTIVATE);
            lightObject.SetActive(false);
            trapIsActive = false;

            yield return new WaitForSeconds(timeInterval);

            particle.Play();
            yield return new WaitForSeconds(TIME_TO_ACTIVATE);
            lightObject.SetActive(true);
            trapIsActive = true;
            // Clearing this lets the sound play again in each new burning phase.
            audioWasPlayed = false;
            

            yield return new WaitForSeconds(timeInterval);
        }
    }

    public void SetPlayerInside()
    {
        playerIsInside = true;
        audioWasPlayed = false;

    }

    public void SetPlayerOutside()
    {
        playerIsInside = false;
    }
}
