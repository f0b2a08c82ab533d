/*
 * Lazily returns one instance of T: the cached one, else the first found in the scene, else a new
 * GameObject named after the type. IsDestroyed only checks the cache, without searching, and
 * Unity's null comparison treats destroyed objects as null.
 */
using UnityEngine;

public abstract class SAC_Singleton<T> : UnionAssets.FLE.EventDispatcher where T : MonoBehaviour {
    private static T _instance;
    public static T instance {
        get {
            if (_instance == null) {
                _instance = Object.FindObjectOfType(typeof(T)) as T;
                if (_instance == null) {
                    _instance = new GameObject().AddComponent<T>();
                    _instance.gameObject.name = _instance.GetType().Name;
                }
            }
            return _instance;
        }
    }
    public static bool IsDestroyed {
        get {
            if (_instance == null) {
                return true;
            }
            return false;
        }
    }
}
