/*
 * Finds the scene's instance of T on first access and caches it in a static field. Instance
 * returns null when no such object exists.
 */
using UnityEngine;

/// <summary>
/// Singleton class for Monobehaviour.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;
    
    public static T Instance
    {
        get
        {
            if (instance == null) {
                instance = (T)FindObjectOfType(typeof(T));
            }
            
            return instance;
        }
    }

}
