/*
 * Turns a tapped crate into a minion in its parent cell. It first raises MinionIndex according to
 * bought bundles, then spawns a fusion visual, counts the Unpacker achievement and destroys
 * itself.
 */
using UnityEngine;

public class Crate : MonoBehaviour
{
    public int MinionIndex;
    public bool fromShop;

    public void OnClick_Unbox()
    {
        SetMinionIndexIfAnyBundleBought();
        SpawnMinion();
    }

    private void SpawnMinion()
    {
        MinionsManager.Instance.SpawnMinionExecute(transform.parent.GetComponent<Cell>(), null, 
            MinionIndex, 0.25f);

        //fusion gameObject without fuction - just a visual effect
        var fusion = Instantiate(CratesManager.Instance.FusionPrefab);

        // The fusion effect is parented to the cell so it survives the crate's destruction below.
        fusion.transform.SetParent(transform.parent);
        fusion.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 25);

        SoundManager.Instance.PlaySound(Sounds.BoxOpen);

        Achievements.Instance.Increase(AchievementsEnum.Unpacker);

        Destroy(gameObject);
    }

    private void SetMinionIndexIfAnyBundleBought()
    {
        // For board crates, KingRule lifts index 0 or 1 to 2, then MasterBundle lifts anything
        // below 5 to 5, so index 1 with both bundles becomes 2 and then 5. For shop crates, either
        // bundle only lifts 0 to 1.
        if (!fromShop)
        {
            if (Purchaser.Instance.KingRuleBought)
            {
                if (MinionIndex == 0 || MinionIndex == 1)
                {
                    MinionIndex = 2;
                }
            }
            if (Purchaser.Instance.MasterBundleBought)
            {
                if(MinionIndex < 5)
                    MinionIndex = 5;
            }
        }
        else
        {
            if (Purchaser.Instance.KingRuleBought)
            {
                if (MinionIndex == 0)
                {
                    MinionIndex = 1;
                }
            }
            if (Purchaser.Instance.MasterBundleBought)
            {
                if (MinionIndex == 0)
                {
                    MinionIndex = 1;
                }
            }
        }
    }
}
