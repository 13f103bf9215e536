/// <summary>
/// One value per clip field of SoundManager, in the same order.
/// </summary>
public enum Sounds
{
    Clicker,
    MinionMerge,
    BoxOpen,
    NewMinionDiscovered,
    PutMinionIntoCell,
    OpenPanel,
    ClosePanel,
    ButtonClick,
    DoubleProductionWatched,
    DropBox,
    CoinProduce,
    ShowSpeech,
    OnMinionBuy,
    StartDragMinion,
    SuccesfulPurchase,
    OnLevelUp,
    GotGift,
    OpenGiftPanel,
    OpenRateMe,
    AchievementUnlocked,
    AchievementGetReward,
    OpenStarterPack,
    GotNewMinion,
    Swipe,
    NotEnough
}
