/*
 * Main menu component whose Start and Update are empty and do nothing.
 */
using UnityEngine;

public class CKMainMenuScreen : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
