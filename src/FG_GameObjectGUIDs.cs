/// <summary>
/// Holds two hidden serialized arrays of GUID strings and objects. Construction, Awake, OnDisable
/// and OnDestroy each set one static dirty flag shared by every instance.
/// </summary>
public class FG_GameObjectGUIDs : UnityEngine.MonoBehaviour {
    [UnityEngine.HideInInspector]
    public string[] guids = new string[0];
    [UnityEngine.HideInInspector]
    public UnityEngine.Object[] objects = new UnityEngine.Object[0];
    private FG_GameObjectGUIDs() {
        _dirty = true;
    }
    [System.NonSerialized]
    public static bool _dirty = true;
    private void Awake() {
        _dirty = true;
    }
    private void OnDisable() {
        _dirty = true;
    }
    private void OnDestroy() {
        _dirty = true;
    }
}
