/*
 * Lets a fusion effect object remove itself when RemoveEffect is called.
 */
using UnityEngine;

public class Fusion : MonoBehaviour
{
    public void RemoveEffect()
    {
        Destroy(gameObject);
    }
}
