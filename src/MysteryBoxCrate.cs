using UnityEngine;

/// <summary>
/// A dropped mystery box; opening it gives a minion six kinds below the newest one.
/// </summary>
public class MysteryBoxCrate : MonoBehaviour
{
    public void OnClick_Open()
    {
        // The same kind Save stores for an unopened box.
        int index = Mathf.Max(MinionsManager.Instance.LastUnlockedMinion - 6, 0);
        MinionsManager.Instance.SpawnMinionExecute(transform.parent.GetComponent<Cell>(), null, index, 0.25f);

        SoundManager.Instance.PlaySound(Sounds.BoxOpen);

        Destroy(gameObject);
    }
}
