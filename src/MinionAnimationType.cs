/// <summary>
/// The minion animation style, Bounce or Rotate, held by RescinsManager.
/// </summary>
public enum MinionAnimationType
{
    Bounce,
    Rotate
}
