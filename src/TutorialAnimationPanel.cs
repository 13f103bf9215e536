/*
 * Plays a scripted merge demonstration for the tutorial: two minions slide together into a fusion
 * effect and a new minion, which then merges with a fourth minion into a final one, each step with
 * its sound. DisplayPanelExecute starts the timed sequence, which ends by showing the text and the
 * Next button. OnClick_Next closes the panel and tells the TutorialManager on the same GameObject
 * that the animation was watched.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialAnimationPanel : MonoBehaviour {

    public GameObject AnimationPanel;
    public Animator PanelAnimator;
    public GameObject Minion1;
    public GameObject Minion2;
    public GameObject Minion3;
    public GameObject Minion4;
    public GameObject Minion5;
    public GameObject TextGO;
    public GameObject NextButton;
    public GameObject Fusion1;
    public GameObject Fusion2;

    public void DisplayPanelExecute()
    {
        StartCoroutine(DisplayPanelCoroutine());
    }

    IEnumerator DisplayPanelCoroutine()
    {
        // The waits use scaled time; added up, the Next button appears 6 seconds after
        // DisplayPanelExecute is called.
        yield return new WaitForSeconds(1f);
        AnimationPanel.SetActive(true);
        PanelAnimator.SetTrigger("Open");
        SoundManager.Instance.PlaySound(Sounds.OpenPanel);
        yield return new WaitForSeconds(0.5f);
        Minion1.SetActive(true);
        SoundManager.Instance.PlaySound(Sounds.PutMinionIntoCell);
        yield return new WaitForSeconds(0.5f);
        Minion2.SetActive(true);
        SoundManager.Instance.PlaySound(Sounds.PutMinionIntoCell);
        yield return new WaitForSeconds(0.5f);
        // After these triggers fire, the swipe sound plays 0.25 s later and both minions are
        // replaced by the fusion effect at 0.5 s.
        Minion1.GetComponent<Animator>().SetTrigger("MoveRight");
        Minion2.GetComponent<Animator>().SetTrigger("MoveLeft");
        yield return new WaitForSeconds(0.25f);
        SoundManager.Instance.PlaySound(Sounds.Swipe);
        yield return new WaitForSeconds(0.25f);
        Minion1.SetActive(false);
        Minion2.SetActive(false);
        Fusion1.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        Minion3.SetActive(true);
        SoundManager.Instance.PlaySound(Sounds.GotNewMinion);
        yield return new WaitForSeconds(1f);

        // The result of the first merge is reused: Minion3 gets the MoveLeftBottom trigger before
        // Minion4 appears beside it for the second merge.
        Minion3.GetComponent<Animator>().SetTrigger("MoveLeftBottom");
        yield return new WaitForSeconds(0.5f);
        Minion4.SetActive(true);
        SoundManager.Instance.PlaySound(Sounds.PutMinionIntoCell);
        yield return new WaitForSeconds(0.5f);
        Minion3.GetComponent<Animator>().SetTrigger("MoveRight");
        Minion4.GetComponent<Animator>().SetTrigger("MoveLeft");
        yield return new WaitForSeconds(0.25f);
        SoundManager.Instance.PlaySound(Sounds.Swipe);
        yield return new WaitForSeconds(0.25f);
        Minion3.SetActive(false);
        Minion4.SetActive(false);
        Fusion2.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        Minion5.SetActive(true);
        TextGO.SetActive(true);
        NextButton.SetActive(true);
        SoundManager.Instance.PlaySound(Sounds.GotNewMinion);
    }

    public void OnClick_Next()
    {
        StartCoroutine(OnClick_NextCoroutine());
    }

    IEnumerator OnClick_NextCoroutine()
    {
        SoundManager.Instance.PlaySound(Sounds.ClosePanel);
        PanelAnimator.SetTrigger("Close");
        // The panel stays active for 0.5 s so the Close animation can play before it is hidden and
        // the tutorial moves on.
        yield return new WaitForSeconds(0.5f);
        AnimationPanel.SetActive(false);
        // This needs a TutorialManager on this same GameObject, because GetComponent returns null
        // when there is none.
        GetComponent<TutorialManager>().AnimationWasWatched();
    }
}
