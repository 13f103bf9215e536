/*
 * Asks the GoldenFinger singleton to grant its free golden finger when OnClick_Box is called.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StickyFinger
{
    public class BoxButton : MonoBehaviour
    {
        public void OnClick_Box()
        {
            SingletonBehaviour<GoldenFinger>.Instance.GiveGoldenFingerForFree();
        }
    }
}
