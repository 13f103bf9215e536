/*
 * On each enable, sets the Animator's Start trigger after Delay seconds.
 */
using UnityEngine;

public class PlayAnimationOnEnable : MonoBehaviour
{
    public float Delay = 1f;
    void OnEnable()
    {
        Invoke("PlayAnimationWithDelay", Delay);
    }

    void PlayAnimationWithDelay()
    {
        GetComponent<Animator>().SetTrigger("Start");
    }
}
