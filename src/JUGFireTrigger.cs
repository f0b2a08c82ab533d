using UnityEngine;

/// <summary>
/// For optimum performance, animationTriggered is static
/// This means that once one trigger has played, none plays again until timeToRetrigger has passed
/// </summary>
public class JUGFireTrigger : MonoBehaviour {
	public JUGCinematics.CinematicType resultSceneIndex;
	private float triggerTime;
	public float timeToTrigger = 1.0f;
	public float timeToRetrigger = 30.0f;


	/// <summary>
	/// Shared by all triggers: once one fires, none can fire until timeToRetrigger seconds pass.
	/// </summary>
	private static bool animationTriggered = false;

	void OnTriggerEnter(Collider collider)
	{
		if(!animationTriggered &&
		   collider.tag == "Fire")
		{
			Debug.Log("Fire trigger enter on " + name);
			// Fire must stay in the trigger for timeToTrigger seconds before the scene starts.
			triggerTime = Time.fixedTime + timeToTrigger;
		}
	}
	
	void OnTriggerStay(Collider collider)
	{
		if(!animationTriggered &&
		   collider.tag == "Fire")
		{
			Debug.Log("Fire trigger stay on " + name);
			if(Time.fixedTime > triggerTime)
			{
				animationTriggered = true;
				Invoke("ResetAnimationTriggered", timeToRetrigger);
				// Prevent this event from throwing more times until animation finishes
				triggerTime = Mathf.Infinity;
				JUGCinematics.Instance.InterruptScene(resultSceneIndex, true);
			}
		}
	}
	
	private void ResetAnimationTriggered()
	{
		animationTriggered = false;
	}

	// A trigger destroyed before its reset ran (the scene was left) releases the lock itself.
	void OnDestroy()
	{
		if(IsInvoking("ResetAnimationTriggered"))
			ResetAnimationTriggered();
	}
}
