/*
 * Lazily finds or creates the single component of type T. Instance first looks for an existing T
 * in the loaded scenes; if none exists it builds a new GameObject carrying T and keeps it across
 * scene loads. After any instance is destroyed, Instance returns null from then on.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	
    private static T _instance;
    
    private static object _lock = new object();
 
    /// <summary>
    /// Static inside a generic class, so each closed type T has its own flag, lock and instance.
    /// </summary>
    private static bool applicationIsQuitting = false;
    
    public static T Instance {
        get {
            if (applicationIsQuitting) {
                return null;
            }
 
            lock(_lock) {
                if (_instance == null) {
                    _instance = (T)FindObjectOfType(typeof(T));
 
                    // When more than one T exists, the first one found is returned and no new
                    // object is made.
                    if (FindObjectsOfType(typeof(T)).Length > 1) {
                        return _instance;
                    }
 
                    if (_instance == null) {
                        GameObject singleton = new GameObject();
                        _instance = singleton.AddComponent<T>();
                        singleton.name = "(singleton) " + typeof(T).ToString();
 
                        DontDestroyOnLoad(singleton);        
                    }
                }
                return _instance;
            }
        }
    }
    
    /// <summary>
    /// Destroying any instance sets the flag, so Instance returns null for the rest of the run.
    /// </summary>
    public void OnDestroy() {
        applicationIsQuitting = true;
    } 	
}
