/*
 * Button is clickable only while Map reports a free cell, rechecked each call.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchToGetMinionFromShop : SingletonBehaviour<WatchToGetMinionFromShop>
{
    public Button Button;

    public void CheckIfFreeCellAvailable()
    {
        Button.interactable = Map.Instance.IsFreeCellAvailable();
    }
}
