using UnityEngine;

/// <summary>
/// The build's skin settings, set in the scene.
/// </summary>
public class RescinsManager : SingletonBehaviour<RescinsManager>
{
    public bool DisplayShadowOnCells;
    public RescinType RescinType;
    public MinionAnimationType MinionAnimationType;
    public string productName;
}
