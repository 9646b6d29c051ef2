/*
 * Base of every manager: one live instance per type, found in the scene or made on first use,
 * kept across scene loads. Init runs when the instance wakes; OnApplicationQuitCB on quit.
 */
using UnityEngine;

public class MonoSingleton<T> : HSNotification where T : MonoSingleton<T>
{
    private static T _instance;

    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                // HSNotiManager has its own Awake, so it never reaches AwakeBodySingleton: set here.
                _instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    protected override void AwakeBodySingleton()
    {
        _instance = (T)this;
        DontDestroyOnLoad(gameObject);
        Init();
    }

    protected override void OnDestroyBodySingleton()
    {
        if (_instance == this)
            _instance = null;
    }

    private void OnApplicationQuit()
    {
        OnApplicationQuitCB();
    }

    public virtual void Init()
    {
    }

    protected virtual void OnApplicationQuitCB()
    {
    }
}
