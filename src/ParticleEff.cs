using System.Collections;
using UnityEngine;

/// <summary>
/// Flies a particle object from one local position to another, then hides it.
/// </summary>
public class ParticleEff : MonoBehaviour
{
    public GameObject ParticleGO;

    public void playEffect(Vector3 from, Vector3 to, float time)
    {
        // A new effect replaces one still flying.
        StopAllCoroutines();
        StartCoroutine(Play(from, to, time));
    }

    private IEnumerator Play(Vector3 from, Vector3 to, float time)
    {
        ParticleGO.SetActive(true);
        ParticleGO.transform.localPosition = from;
        ParticleGO.GetComponent<ParticleSystem>().Play();

        float elapsed = 0f;
        while (elapsed < time)
        {
            ParticleGO.transform.localPosition = Vector3.Lerp(from, to, elapsed / time);
            yield return null;
            elapsed += Time.deltaTime;
        }
        ParticleGO.transform.localPosition = to;

        ParticleGO.SetActive(false);
    }
}
