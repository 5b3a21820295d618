using UnityEngine;

/// <summary>
/// The last instance to awake is the one reached through Instance; a destroyed one reads as null.
/// </summary>
public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        Instance = (T)this;
    }
}
