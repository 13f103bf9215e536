/*
 * Sets up in-app purchasing for three consumable bundles, shows their localized prices, and turns
 * each completed purchase into in-game rewards and saved unlock flags. Start loads the unlock
 * flags from PlayerPrefs and calls InitializePurchasing while the static store controller is
 * unset. The store answers through OnInitialized, after which Update fills the price labels.
 * BuyProductID starts an asynchronous purchase whose result reaches ProcessPurchase, which swaps
 * the store HUD for the success HUD and dispatches to StarterBundle, GamerBundle or MasterBundle
 * by product id. The grant methods chain into smaller grants such as RemoveAds and TheKingRule,
 * each writing a PlayerPrefs flag and overwriting successDescriptionText, so the last text written
 * is the one the player sees.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;


public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so the controller outlives this component; Start on a later instance finds it
    /// already set and skips re-initializing.
    /// </summary>
    static private IStoreController m_StoreController;          // The Unity Purchasing system.
    static private IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    /// <summary>
    /// Assigned in Awake, so it points at the most recently awakened Purchaser.
    /// </summary>
    public static Purchaser Instance = null;

    /// <summary>
    /// These ids are registered in InitializePurchasing and compared ordinally with the purchased
    /// id in ProcessPurchase, so an inspector override must match the store's product id exactly.
    /// </summary>
    [Header("STARTER BUNDLE - $1.99")]
    public string kProductIDPack1 = "com.dormerix.mergeunicorn.pack1"; // General handle for the consumable product.

    [Header("GAMER BUNDLE - $5.99")]
    public string kProductIDPack2 = "com.dormerix.mergeunicorn.pack2"; // General handle for the consumable product.

    [Header("MASTER BUNDLE - $16.99")]
    public string kProductIDPack3 = "com.dormerix.mergeunicorn.pack3"; // General handle for the consumable product.

    /// <summary>
    /// Throttle for BuyProductID: cleared on a call and restored one second later by
    /// ResetCanClickInAppBtnFlag, so rapid taps start at most one purchase attempt per second.
    /// </summary>
    private bool _canClickInAppBtn = true;


    [Space]
    public GameObject storeHUD;
    public GameObject successHUD;
    public GameObject limitedOfferHUD;

    public GameObject inAppButtonGO;

    public Text successDescriptionText;

    public Animator LimitedOfferHUDAnimator;
    



    /// <summary>
    /// Unlock flags loaded in Start and set by the grant methods. Several are saved under
    /// PlayerPrefs keys that differ from the field names: CloudShoesBought under FasterCrates,
    /// MysteryCherlockBought under MoreMystery, KingRuleBought under BetterCrates and
    /// GoldenFingerBought under GoldenFinger. Loading and saving must use the same key.
    /// </summary>
    public bool CloudShoesBought;
    public bool MysteryCherlockBought;
    public bool KingRuleBought;

    public bool LimitedOfferBought;
    public bool GoldenFingerBought;
    public bool CoinMultiplicatorBought;
    public bool RemoveAdsBought;
    public bool HackerBought;



    public bool StarterBundleBought;
    public bool GamerBundleBought;
    public bool MasterBundleBought;

    public Text CoinsBoostText;

    /// <summary>
    /// Set to true inside InitLocalizePrices; while it is false, Update refreshes the price labels
    /// every frame.
    /// </summary>
    private bool _isPricesLocalized = false;
    public Text pack1Text;
    public Text pack2Text;
    public Text pack3Text;
    /// <summary>
    /// Store price strings with every ",00" removed; they stay null until InitLocalizePrices finds
    /// a matching product.
    /// </summary>
    private string pack1Price;
    private string pack2Price;
    private string pack3Price;


    public Text StarterBundleCoinsText;
    public Text GamerBundleCoinsText;
    public Text MasterBundleCoinsText;




    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }

        // PlayerPrefs.GetInt returns 0 for a missing key, so on a fresh install every flag loads
        // as false; any nonzero value counts as bought.
        CloudShoesBought = PlayerPrefs.GetInt("FasterCrates") == 0 ? false : true;
        MysteryCherlockBought = PlayerPrefs.GetInt("MoreMystery") == 0 ? false : true;
        KingRuleBought = PlayerPrefs.GetInt("BetterCrates") == 0 ? false : true;

        LimitedOfferBought = PlayerPrefs.GetInt("LimitedOffer") == 0 ? false : true;
        GoldenFingerBought = PlayerPrefs.GetInt("GoldenFinger") == 0 ? false : true;
        CoinMultiplicatorBought = PlayerPrefs.GetInt("CoinMultiplicator") == 0 ? false : true;
        RemoveAdsBought = PlayerPrefs.GetInt("RemoveAds") == 0 ? false : true;
        HackerBought = PlayerPrefs.GetInt("Hacker") == 0 ? false : true;

        StarterBundleBought = PlayerPrefs.GetInt("StarterBundle") == 0 ? false : true;
        GamerBundleBought = PlayerPrefs.GetInt("GamerBundle") == 0 ? false : true;
        MasterBundleBought = PlayerPrefs.GetInt("MasterBundle") == 0 ? false : true;





        // Runs once, three seconds after start. The in-app button appears only if more than three
        // minions are unlocked by then, and this class does not run the check again.
        Invoke("CheckInAppButtonAvailabilityWithDelay", 3f);
      
        // A bought King Rule is applied again two seconds after start to the Minion objects that
        // exist then, upgrading level 0 and 1 minions as TheKingRule does.
        if (KingRuleBought)
            Invoke("ApplyKingRuleWithDelay", 2f);
       
    }

    private void CheckInAppButtonAvailabilityWithDelay()
    {
        if (MinionsManager.Instance.LastUnlockedMinion > 3)
            inAppButtonGO.SetActive(true);
        else
            return;
    }

    void Update()
    {
        // IAP INITIALIZATION
        if (IsInitialized() && !_isPricesLocalized)
        {
            // Reads store prices on the first frame after OnInitialized has stored both
            // references.
            InitLocalizePrices();
        }

        // PRICES UPDATE
        if (!_isPricesLocalized)
        {
            UpdateLocalizedPrices();
        }

        // Checked every frame, so the button disappears as soon as the Limited Offer is granted,
        // even if the delayed check showed it.
        if (LimitedOfferBought)
            inAppButtonGO.SetActive(false);
    }

    public void InitializePurchasing()
    {
        // Guards against registering twice. Unity Purchasing then answers asynchronously through
        // OnInitialized or OnInitializeFailed on this listener.
        if (IsInitialized())
        {
            return;
        }

        // All three packs are consumable, so each can be bought repeatedly, and every purchase
        // runs its bundle grant again.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(kProductIDPack1, ProductType.Consumable);
        builder.AddProduct(kProductIDPack2, ProductType.Consumable);
        builder.AddProduct(kProductIDPack3, ProductType.Consumable);

        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Both references are set together in OnInitialized, so this is true only after a
        // successful initialization.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyProductID(string productId)
    {
        if (_canClickInAppBtn)
        {
            // The flag is cleared before the initialization check, so even an attempt that fails
            // or finds the store uninitialized blocks taps for one second.
            _canClickInAppBtn = false;

            Invoke("ResetCanClickInAppBtnFlag", 1f);

        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.

            // for SKUs we need to concatenate BundleID + ProductID - looks like "com.dormerix.mergeunicorn.pack1"
            string fullProductId = Application.identifier + "." + productId;

            // Callers pass only the part that follows the application identifier and dot. If the
            // resulting id matches no product, WithID yields null and the null branch below logs
            // it.
            Product product = m_StoreController.products.WithID(fullProductId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            else if (product == null)
            {
                Debug.Log("product is null!!!");
            }
            // Otherwise ...
            else if (!product.availableToPurchase)
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }


        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    }

    private void ResetCanClickInAppBtnFlag()
    {
        _canClickInAppBtn = true;
    }

    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {

                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;

        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        print("PurchaseProcessingResult");

        // The sound and HUD switch happen for every delivered product, before the id is matched
        // and whether or not it matches one of the three packs.
        SingletonBehaviour<SoundManager>.Instance.PlaySound(Sounds.SuccesfulPurchase);

        storeHUD.SetActive(false);
        successHUD.SetActive(true);

        // Ordinal equality: the id must equal the field exactly, unlike the substring match in
        // InitLocalizePrices.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDPack1, StringComparison.Ordinal))
        {
            StarterBundle();
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDPack2, StringComparison.Ordinal))
        {
           GamerBundle();
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDPack3, StringComparison.Ordinal))
        {
            MasterBundle();
        }


        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    private void InitLocalizePrices()
    {
        // Set first, so Update stops calling this method and UpdateLocalizedPrices even if no
        // product matches below.
        _isPricesLocalized = true;

        // Products are matched by substring against pack1, then pack2, then pack3, so a product id
        // containing several pack ids is assigned to the first one it contains.
        for (int i = 0; i < m_StoreController.products.all.Length; i++)
        {
            // should only find defined productIds
            if (m_StoreController.products.all[i].definition.id.Contains(kProductIDPack1))
            {
                pack1Price = m_StoreController.products.all[i].metadata.localizedPriceString;
                // Removes every ",00" from the store string, so "5,00 €" becomes "5 €"; other
                // decimal parts stay as they are.
                pack1Price = pack1Price.Replace(",00", string.Empty);
                
            }
            else if (m_StoreController.products.all[i].definition.id.Contains(kProductIDPack2))
            {
                pack2Price = m_StoreController.products.all[i].metadata.localizedPriceString;
                pack2Price = pack2Price.Replace(",00", string.Empty);
            }
            else if (m_StoreController.products.all[i].definition.id.Contains(kProductIDPack3))
            {
                pack3Price = m_StoreController.products.all[i].metadata.localizedPriceString;
                pack3Price = pack3Price.Replace(",00", string.Empty);
            }

        }
    }

    /// <summary>
    /// Updates the localized prices.
    /// </summary>
    public void UpdateLocalizedPrices()
    {
        // The stored price is shown whenever it differs from string.Empty; an empty price gets the
        // fixed fallback instead.
        if (pack1Price != string.Empty)
        {
            pack1Text.text = pack1Price;
        }

        else
        {
            // Only the pack1 branch retries reading store prices before falling back.
            InitLocalizePrices();

            pack1Text.text = "$1.99";
  
            // trying to localize again
        }

        if (pack2Price != string.Empty)
        {
            pack2Text.text = pack2Price;
        }

        else
        {
            pack2Text.text = "$5.99";
     
        }

        if (pack3Price != string.Empty)
        {
            pack3Text.text = pack3Price;
        }

        else
        {
            pack3Text.text = "$16.99";

        }
    }

    public void OnClick_CheckIfEmptyPrices()
    {
        // Fills any label left null or empty with its fixed fallback, so a bundle is not shown
        // without a price.
        if (String.IsNullOrEmpty(pack1Text.text))
        {
           pack1Text.text = "$1.99";
        }
        if (String.IsNullOrEmpty(pack2Text.text))
        {
            pack2Text.text = "$5.99";
        }
        if (String.IsNullOrEmpty(pack3Text.text))
        {
            pack3Text.text = "$16.99";
        }
   
    }

    public bool IsAdsRemoved()
    {
        // Ads count as removed when any of five purchases has been made: RemoveAds itself, the
        // Limited Offer or any of the three bundles.
        if (RemoveAdsBought)
            return true; 
        if (LimitedOfferBought)
            return true;
        if (StarterBundleBought)
            return true;
        if (GamerBundleBought)
            return true;
        if (MasterBundleBought)
            return true;
        else
            return false;

    }

    public void OnClick_DisplayOfferWithDelay()
    {
        Invoke("DisplayOfferWithDelay", 3f);
    }

    private void DisplayOfferWithDelay()
    {
        // Opens only if the offer is unbought and its HUD is not already showing, so a repeated
        // delayed call does not replay the opening.
        if (!LimitedOfferBought && !Instance.limitedOfferHUD.activeSelf)
        {
            limitedOfferHUD.SetActive(true);
            LimitedOfferHUDAnimator.SetTrigger("Open");
            SingletonBehaviour<SoundManager>.Instance.PlaySound(Sounds.OpenGiftPanel);

            // Order: store prices go to the labels first and blanks are filled afterwards. Bundle
            // coin amounts are then computed from CoinsSec at the moment of opening.
            UpdateLocalizedPrices();

            SingletonBehaviour<LimitedOfferTimer>.Instance.OnClick_OpenLimitedOffer();
            GetComponent<BundlesBuyBtnsAnimations>().OnClick_PlayBuyButtonsAnimations();

            // Bundles won't be available to user with empty prices
            OnClick_CheckIfEmptyPrices();

            OnClick_CalculateCoinsForBundles();
        }           
    }

    private void ApplyKingRuleWithDelay()
    {
        // Rewriting the flag leaves it set. The loop below repeats TheKingRule's minion upgrade.
        PlayerPrefs.SetInt("BetterCrates", 1);
        Minion[] ms = FindObjectsOfType<Minion>();
        for (int i = 0; i < ms.Length; ++i)
        {
            // Only level 0 and 1 minions move to level 2, and the coin rate rises by the
            // production difference. For example, with CoinsProduce[0] = 1 and CoinsProduce[2] =
            // 4, a level 0 minion adds 3. The index must change after AddCoinsSec, because the
            // difference reads the old index.
            if (ms[i].Index == 0 || ms[i].Index == 1)
            {
                GameManager.Instance.AddCoinsSec(MinionsManager.Instance.CoinsProduce[2] - MinionsManager.Instance.CoinsProduce[ms[i].Index]);
                ms[i].Index = 2;
                ms[i].GetComponent<Image>().sprite = MinionsManager.Instance.Sprites[2];
                ms[i].GetCell().DisplayNumber(2);
            }
        }
    }

    public void UpdateCoinsBoostText()
    {
        // Uses the same factor, 3700, as CoinsBoost, so the label matches what CoinsBoost would
        // grant at the current rate.
        double boostCoins = SingletonBehaviour<GameManager>.Instance.CoinsSec * 3700;

        CoinsBoostText.text = Utilities.NiceFormatCPS(boostCoins, 2);
    }

    public void OnClick_CalculateCoinsForBundles()
    {
        // Each bundle's coin grant scales with CoinsSec. At 5 coins per second the starter, gamer
        // and master labels show 100,000, 400,000 and 1,500,000.
        StarterBundleCoinsText.text = Utilities.NiceFormat(StarterBundleCoins(), 2);
        GamerBundleCoinsText.text = Utilities.NiceFormat(GamerBundleCoins(), 2);
        MasterBundleCoinsText.text = Utilities.NiceFormat(MasterBundleCoins(), 2);
    }

    public double StarterBundleCoins()
    {
        return SingletonBehaviour<GameManager>.Instance.CoinsSec * 20000;
    }

    double GamerBundleCoins()
    {
        return SingletonBehaviour<GameManager>.Instance.CoinsSec * 80000;
    }

    double MasterBundleCoins()
    {
        return SingletonBehaviour<GameManager>.Instance.CoinsSec * 300000;
    }

    void CloudShoes()
    {
        RemoveAds();

        successDescriptionText.text = "Congratulations! Cloud Shoes purchased succesful.";
   

        CloudShoesBought = true;
        PlayerPrefs.SetInt("FasterCrates", 1);

        SingletonBehaviour<Clicker>.Instance.OnBuyFasterCrates();
    }

    void MysterySherlock()
    {
        RemoveAds();

        successDescriptionText.text = "Congratulations! Mystery Sherlock purchased succesful.";

        MysteryCherlockBought = true;
        PlayerPrefs.SetInt("MoreMystery", 1);

        SingletonBehaviour<MysteryBox>.Instance.ActivateMysterySherlock();
    }

    void TheKingRule()
    {
        RemoveAds();

        successDescriptionText.text = "Congratulations! The King Rule purchased succesful.";


        KingRuleBought = true;
        PlayerPrefs.SetInt("BetterCrates", 1);

        Minion[] ms = FindObjectsOfType<Minion>();
        for (int i = 0; i < ms.Length; ++i)
        {
            if (ms[i].Index == 0 || ms[i].Index == 1)
            {
                GameManager.Instance.AddCoinsSec(MinionsManager.Instance.CoinsProduce[2] - MinionsManager.Instance.CoinsProduce[ms[i].Index]);
                ms[i].Index = 2;
                ms[i].GetComponent<Image>().sprite = MinionsManager.Instance.Sprites[2];
                ms[i].GetCell().DisplayNumber(2);
            }
        }
    }

    void DeliverLvl6Evolution()
    {
        Minion[] ms = FindObjectsOfType<Minion>();
        for (int i = 0; i < ms.Length; ++i)
        {
            // Every minion below level 5 jumps to level 5, adding the production difference to the
            // coin rate before its index changes.
            if (ms[i].Index < 5)
            {
                GameManager.Instance.AddCoinsSec(MinionsManager.Instance.CoinsProduce[5] - MinionsManager.Instance.CoinsProduce[ms[i].Index]);
                ms[i].Index = 5;
                ms[i].GetComponent<Image>().sprite = MinionsManager.Instance.Sprites[5];
                ms[i].GetCell().DisplayNumber(5);
            }
        }
        // Only raised, never lowered, so a player already past level 5 keeps that progress.
        if (MinionsManager.Instance.LastUnlockedMinion < 5)
        {
            MinionsManager.Instance.LastUnlockedMinion = 5;
        }
    }


    void LimitedOffer()
    {
        // Hides the offer and its button, records the flag, then runs every individual grant. Each
        // grant overwrites successDescriptionText, so the final assignment must stay last.
        limitedOfferHUD.SetActive(false);

        // The LimitedOfferTimer must sit on the same GameObject as this component.
        GetComponent<LimitedOfferTimer>().LimitedOfferButtonGO.SetActive(false);
        
        
        LimitedOfferBought = true;
        PlayerPrefs.SetInt("LimitedOffer", 1);

        CloudShoes();
        MysterySherlock();
        TheKingRule();
        this.StickyFinger();
        CoinMultiplicator();
        RemoveAds();
        Hacker();
        // CoinsBoost runs after TheKingRule's AddCoinsSec calls, so its coin amount is read from
        // the rate as it stands after them.
        CoinsBoost();

        successDescriptionText.text = "Congratulations! Limited Offer purchased succesful.";
    }

    void StickyFinger()
    {
        RemoveAds();

        successDescriptionText.text = "Congratulations! Sticky Finger purchased succesful.";


        GoldenFingerBought = true;
        PlayerPrefs.SetInt("GoldenFinger", 1);

        SingletonBehaviour<Clicker>.Instance.GoldenFingerActivated = true;
    }

    void CoinMultiplicator()
    {
        RemoveAds();

        successDescriptionText.text = "Congratulations! Coin Multiplicator X3 purchased succesful.";

        CoinMultiplicatorBought = true;
        PlayerPrefs.SetInt("CoinMultiplicator", 1);
    }

    /// <summary>
    /// Every other grant calls this, so it can run several times in one purchase. It writes its own
    /// success text, which each caller then overwrites by setting its text afterwards.
    /// </summary>
    void RemoveAds()
    {
        successDescriptionText.text = "Congratulations! Remove Ads purchased succesful.";


        RemoveAdsBought = true;
        PlayerPrefs.SetInt("RemoveAds", 1);

        AdsManager.Instance.HideBanner();
    }

    void Hacker()
    {
        RemoveAds();

        successDescriptionText.text = "Congratulations! Hacker purchased succesful.";

        HackerBought = true;
        PlayerPrefs.SetInt("Hacker", 1);

        SingletonBehaviour<Shop>.Instance.DecreaseAllPrices();
    }

    void CoinsBoost()
    {
        RemoveAds();

        // Grants the current rate times 3700, e.g. 10 coins per second gives 37,000 coins.
        double boostCoins = SingletonBehaviour<GameManager>.Instance.CoinsSec * 3700;

        SingletonBehaviour<GameManager>.Instance.AddCoins(boostCoins);

        successDescriptionText.text = "Congratulations! Your instant coins: " + Utilities.NiceFormatCPS(boostCoins, 2);
    }

    void StarterBundle()
    {
        SingletonBehaviour<GameManager>.Instance.AddCoins(StarterBundleCoins());

        RemoveAds();
        StarterBundleBought = true;
        PlayerPrefs.SetInt("StarterBundle", 1);

        successDescriptionText.text = "Congratulations! Starter Bundle purchased succesful.";
    }

    void GamerBundle()
    {
        // GamerBundleCoins reads the rate before TheKingRule's AddCoinsSec calls below, so the
        // grant uses the rate in effect when the offer was computed.
        SingletonBehaviour<GameManager>.Instance.AddCoins(GamerBundleCoins());
        TheKingRule();
        this.StickyFinger();
        RemoveAds();
        GamerBundleBought = true;
        PlayerPrefs.SetInt("GamerBundle", 1);


        successDescriptionText.text = "Congratulations! Gamer Bundle purchased succesful.";
    }

    void MasterBundle()
    {
        // Coins are computed before DeliverLvl6Evolution upgrades minions, so the grant uses the
        // rate before that upgrade.
        SingletonBehaviour<GameManager>.Instance.AddCoins(MasterBundleCoins());
        this.StickyFinger();
        RemoveAds();
        MysterySherlock();
        DeliverLvl6Evolution();
        MasterBundleBought = true;
        PlayerPrefs.SetInt("MasterBundle", 1);


        successDescriptionText.text = "Congratulations! Master Bundle purchased succesful.";
    }
    
}
