/*
 * Stores one MinionIndex number on the object it sits on.
 */
using UnityEngine;

public class WatchToGetMinionCrate : MonoBehaviour
{
    public int MinionIndex;
}
