/*
 * Once Throw arms it, checks each frame whether the object has fallen out of the camera view and
 * then reports this once to the minigame manager.
 */
using UnityEngine;

public class JUGMinigameJugglerObject : MonoBehaviour {
	
	private JUGMinigameManager manager;
	
	private Collider2D[] colliders;
	
	private bool shouldNotify;
	
	void Start () {
		manager = GameObject.Find("MinigameManager").GetComponent<JUGMinigameManager>();
		if(manager == null) {
			Debug.LogError("Missing MinigameManager object in scene");
		}
		colliders = GetComponentsInChildren<Collider2D>();
	}
	
	void LateUpdate () {
		CheckIfOutOfScreen();
	}
	
	public void Throw() {
		shouldNotify = true;
	}
	
	private void CheckIfOutOfScreen() {
		if(shouldNotify) {
			Vector3 screenPoint = manager.gameCamera.WorldToScreenPoint(transform.position);
			bool below = screenPoint.y < 0;
			bool falling = rigidbody2D.velocity.y < 0;
			// Requires the centre to be below the screen's bottom edge while moving downward.
			if(below && falling) {
				bool intersectsWithScreen = false;
				// The object still counts as on screen while any of its colliders' bounds touch
				// the camera frustum planes.
				foreach(Collider2D col in colliders) {
					intersectsWithScreen = intersectsWithScreen || GeometryUtility.TestPlanesAABB(manager.CameraPlanes, col.bounds);
					if(intersectsWithScreen) {
						break;
					}
				}
				if(!intersectsWithScreen) {
					if(below) {
						Debug.Log(gameObject.name + " is out of screen");
					}
					manager.NotifyObjectOutOfScreen(this);
					// Disarming means one notification per Throw.
					shouldNotify = false;
				}
			}
		}
	}
}
