/*
 * Plays the MasterAudio group audioGroup at this transform when a Mecanim event named onEvent
 * arrives.
 */
using UnityEngine;

public class CKMecanimEventToMasterAudio : MonoBehaviour {

	public string onEvent;
	public string audioGroup;
	
	private void OnMecanimEvent(string eventName)
	{
		if(eventName == onEvent)
		{
			MasterAudio.PlaySound3DAndForget(audioGroup, transform);
		}
	}
}
