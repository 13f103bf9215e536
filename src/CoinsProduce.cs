/*
 * Shows a floating coin amount that rises 15 units over 1 s, fades during the final 0.5 s, and
 * destroys itself at the 1 s mark, just as the fade ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CoinsProduce : MonoBehaviour
{
    [SerializeField]
    private Image coinImage;
    [SerializeField]
    private Text coinsAmountText;

    public void DisplayProduceCoins(string s)
    {
        coinsAmountText.text = s;
        RectTransform trans = GetComponent<RectTransform>();
        trans.DOAnchorPosY(trans.anchoredPosition.y + 15, 1f);
        Invoke("FadeOffWithDelay", 0.5f);

        SoundManager.Instance.PlaySound(Sounds.CoinProduce);
        Destroy(gameObject, 1f);
    }

    private void FadeOffWithDelay()
    {
        coinImage.DOFade(0, 0.5f);
        coinsAmountText.DOFade(0, 0.5f);
    }
}
