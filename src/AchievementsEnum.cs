/// <summary>
/// Five achievement names, one enum value for each.
/// </summary>
public enum AchievementsEnum
{
    MergerExplorer,
    GottaTapFast,
    Unpacker,
    NoviceMerger,
    LittleFarmer
}
