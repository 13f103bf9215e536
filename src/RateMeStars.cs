/*
 * Animates the rating stars each time the object is enabled, triggering each star 0.35 seconds
 * after the previous one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RateMeStars : MonoBehaviour
{
    public Animator[] starsAnimators;

    private int _playSoundCounter = 0;

    private void OnEnable()
    {
        AnimationExecute();
    }

    void AnimationExecute()
    {
        StartCoroutine(AnimationCoroutine());
    }

    IEnumerator AnimationCoroutine()
    {
        // The sound plays on every other enable: counts 0, 2 and 4 play it, 1 and 3 skip it.
        if (_playSoundCounter % 2 == 0)
            SingletonBehaviour<SoundManager>.Instance.PlaySound(Sounds.OpenRateMe);

        _playSoundCounter++;

        for (int i = 0; i < starsAnimators.Length; i++)
        {
            starsAnimators[i].SetTrigger("Start");
            yield return new WaitForSeconds(0.35f);
        }
    }
}
