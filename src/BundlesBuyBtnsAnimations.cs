/*
 * Staggers the "Start" trigger across the three bundle buy-button animators. A click starts a
 * coroutine that waits half a second before each trigger, so the starter, gamer and master buttons
 * start at 0.5, 1.0 and 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BundlesBuyBtnsAnimations : MonoBehaviour
{
    public Animator StarterBundleBuyBtnAnimator;
    public Animator GamerBundleBuyBtnAnimator;
    public Animator MasterBundleBuyBtnAnimator;

    public void OnClick_PlayBuyButtonsAnimations()
    {
        StartCoroutine(PlayBuyButtonsAnimationsCoroutine());
    }

    private IEnumerator PlayBuyButtonsAnimationsCoroutine()
    {
        yield return new WaitForSeconds(0.5f);

        StarterBundleBuyBtnAnimator.SetTrigger("Start");

        yield return new WaitForSeconds(0.5f);

        GamerBundleBuyBtnAnimator.SetTrigger("Start");

        yield return new WaitForSeconds(0.5f);

        MasterBundleBuyBtnAnimator.SetTrigger("Start");
    }
}
