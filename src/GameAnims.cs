using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public static class GameAnims
{
    public const float LerpDuration = 0.5f;

    /// <summary>
    /// After delay seconds, counts the label from from to to over LerpDuration, ends on exactly
    /// to, then calls onComplete if given. The coroutine runs on the label itself.
    /// </summary>
    public static void lerpTextLabel(Text label, double from, double to, float delay, System.Action onComplete)
    {
        label.StartCoroutine(LerpTextLabel(label, from, to, delay, onComplete));
    }

    private static IEnumerator LerpTextLabel(Text label, double from, double to, float delay, System.Action onComplete)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }

        float time = 0f;
        while (time < LerpDuration)
        {
            label.text = Utilities.NiceFormatCPS(from + (to - from) * (time / LerpDuration), 2);
            yield return null;
            time += Time.deltaTime;
        }
        label.text = Utilities.NiceFormatCPS(to, 2);

        if (onComplete != null)
        {
            onComplete();
        }
    }
}
