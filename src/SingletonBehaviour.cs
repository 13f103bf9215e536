using UnityEngine;

/// <summary>
/// Base for the scene's one-of-a-kind behaviours: Instance is the scene's T, looked up once and kept.
/// </summary>
public abstract class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            // A destroyed object equals null, so a newly loaded scene finds its own T.
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }
            return _instance;
        }
    }
}
