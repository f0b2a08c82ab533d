/*
 * Loads the scene named sceneName, replacing the current one, when RequestLoadScene is called.
 */
using UnityEngine;

public class CKLoadSceneButton : MonoBehaviour {
    public string sceneName;

    public void RequestLoadScene() {
        Application.LoadLevel(sceneName);
    }
}
