/*
 * Exposes the coins boost effect object through a shared singleton instance.
 */
using UnityEngine;

public class Effects : SingletonBehaviour<Effects>
{
    public GameObject CoinsBoostEffect;
}
