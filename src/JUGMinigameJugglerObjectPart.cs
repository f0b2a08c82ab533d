/*
 * Flags a piece of a juggler object as damaging or gold-giving, and links it at Start to the
 * JUGMinigameJugglerObject above it.
 */
using UnityEngine;

public class JUGMinigameJugglerObjectPart : MonoBehaviour {
	
	public bool damages;
	
	public bool givesGold;
	
	[HideInInspector]
	public JUGMinigameJugglerObject jugglerObject;
	
	void Start () {
		jugglerObject = GetComponentInParent<JUGMinigameJugglerObject>();
		if(!jugglerObject) {
			Debug.LogError("Missing root object in " + name);
		}
	}
	
	void Update () {
	
	}
}
