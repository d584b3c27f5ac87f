/*
 * Two generic MonoBehaviour singleton bases. Instance returns the cached component, or else the
 * first one found in the scene, or else a new GameObject with the component added.
 * PersistentSingleton keeps its object across scene loads and removes later duplicates in Awake.
 * Singleton lets each Awake overwrite the stored instance.
 */
using UnityEngine;

/// <summary>
/// 泛型单例类型
/// </summary>
[AddComponentMenu("")]
public class PersistentSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// A static field in a generic class is separate for each T, so every singleton type has its
    /// own.
    /// </summary>
    private static T _instance;

    public static bool IsInitialize => _instance != null;
    

    public static T Instance
    {
        get
        {
            if (_instance != null) return _instance;
            _instance = FindObjectOfType<T>();

            if (_instance != null) return _instance;

            var gameObj = new GameObject();
            _instance = gameObj.AddComponent<T>();
            DontDestroyOnLoad(gameObj);

            return _instance;
        }
    }

    protected virtual void Awake()
    {
        if (_instance != null)
        {
            // Destroys only the duplicate component; its GameObject stays.
            Destroy(this);
            return;
        }

        _instance = this as T;
        DontDestroyOnLoad(this.gameObject);
    }
}

/// <summary>
/// 泛型单例类型
/// </summary>
[AddComponentMenu("")]
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static bool IsInitialize => _instance != null;

    public static T Instance
    {
        get
        {
            if (_instance != null) return _instance;
            _instance = FindObjectOfType<T>();

            if (_instance != null) return _instance;

            var gameObj = new GameObject();
            // Unlike the persistent version, an object created here is not kept across scene
            // loads.
            _instance = gameObj.AddComponent<T>();

            return _instance;
        }
    }

    protected virtual void Awake()
    {
        _instance = this as T;
    }
}
