using System.Collections;
using UnityEngine;

/// <summary>
/// Hides an object for Delay seconds, e.g. a panel's close button so it is not hit by accident.
/// </summary>
public class DeactivateGOWithDelay : SingletonBehaviour<DeactivateGOWithDelay>
{
    public float Delay = 3f;

    public void OnClick_Activate(GameObject go)
    {
        go.SetActive(false);
        StartCoroutine(ActivateWithDelay(go));
    }

    private IEnumerator ActivateWithDelay(GameObject go)
    {
        yield return new WaitForSeconds(Delay);
        go.SetActive(true);
    }
}
