/// <summary>
/// The skin, Default or Princess, that RescinsManager holds.
/// </summary>
public enum RescinType
{
    Default,
    Princess
}
