using UnityEngine;

/// <summary>
/// Base for the managers that live across level loads: like SingletonForScripts, Instance finds the one
/// in the scene or makes one, and keeps it when a level loads.
/// </summary>
public class SingeltonBase<T> : SingletonForScripts<T> where T : MonoBehaviour
{
    public static new T Instance
    {
        get
        {
            T instance = SingletonForScripts<T>.Instance;
            DontDestroyOnLoad(instance.gameObject);
            return instance;
        }
    }
}
