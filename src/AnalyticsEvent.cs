/// <summary>
/// Event names sent through AnalyticsManager; the value's name is the event's name.
/// </summary>
public enum AnalyticsEvent
{
    Drop_Box,
    MinionDiscovered,
    DiscoverWorld1_Minion,
    StartPollfishSurvey,
    CompletePollfishSurvey,
    ShareBoxDrop,
    ShareSuccessful,
    Tutorial_1_TapToOpenCrates,
    Tutorial_2_LetsDoItAgain,
    Tutorial_3_IdenticalCanBeMerged,
    Tutorial_4_RepeatedlyTapDoDrop,
    Tutorial_5_WaitingBeforeShop,
    Tutorial_6_OpenTheShop,
    Tutorial_7_UseYourCoins,
    Tutorial_8_Finished
}
