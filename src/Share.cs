/*
 * Runs the share-screenshot flow. One second after OpenSharePanelWithDelay, the panel opens with a
 * reward of sixty times CoinsSec, shows the saved screenshot and hides the ad banner.
 * OnClick_Share starts the native share, closes the panel and hands the reward to ShareReward,
 * while OnClick_Close shows the banner again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Share : MonoBehaviour
{
    [SerializeField] private GameObject sharePanel;
    [SerializeField] private Text descriptionText;
    [SerializeField] private Animator shareAnimator;
    [SerializeField] private Image screenshotImg;

    private double shareReward;

    private Texture2D _screenshotTexture;

    public void OpenSharePanelWithDelay()
    {
        Invoke("OpenSharePanel", 1f);
    }

    private void OpenSharePanel()
    {
        sharePanel.SetActive(true);

        // coins for 1 min for sharing
        shareReward = SingletonBehaviour<GameManager>.Instance.CoinsSec * 60;

        // The reward is fixed at opening, e.g. 12 coins per second gives 720, and OnClick_Share
        // passes on this same value.
        descriptionText.text = "SHARE SCREENSHOT WITH FRIENDS AND GET  <color=#ffa500ff>" + Utilities.NiceFormatCPS(shareReward, 2) + " COINS</color> FOR FREE"; 
        shareAnimator.SetTrigger("Open");

        Sprite screenshotSprite = LoadSprite(Application.persistentDataPath + "/" + GetComponent<NativeShare>().ScreenshotName);

        screenshotImg.sprite = screenshotSprite;

        // Hide Ad Banner, while ShareSecreen panel is visible
        AdsManager.Instance.HideBanner();
    }

    private Sprite LoadSprite(string path)
    {
        if (string.IsNullOrEmpty(path))
            return null;

        if (System.IO.File.Exists(path))
        {
            byte[] bytes = System.IO.File.ReadAllBytes(path);
            // The last screenshot's texture is released before the new one replaces it.
            Destroy(_screenshotTexture);
            // The 1x1 size is a placeholder. LoadImage resizes the texture to the image, so the
            // sprite rect below uses the loaded size, with a centred pivot.
            Texture2D texture = new Texture2D(1, 1);
            _screenshotTexture = texture;
            texture.LoadImage(bytes);
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            return sprite;
        }

        // A missing file yields null, which leaves the image without a sprite.
        return null;
    }

    public void OnClick_Share()
    {
        GetComponent<NativeShare>().ShareWithDelay();
        sharePanel.SetActive(false);


        GetComponent<ShareReward>().ShowRewardPanelWithDelay(shareReward);
    }

    public void OnClick_Close()
    {
        // Show AdBanner, as sharePanel closes
        AdsManager.Instance.ShowBanner();
    }

}
