using UnityEngine;

/// <summary>
/// Instance is the scene's T, set when it wakes.
/// </summary>
public class SimpleSingleton<T> : MonoBehaviour where T : SimpleSingleton<T>
{
    public static T Instance;

    protected virtual void Awake()
    {
        Instance = (T)this;
    }
}
