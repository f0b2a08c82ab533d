/*
 * Turns touch gestures on a board collider into wind on the active juggler's props. Press and pan
 * place and play a press-wind particle at the touch point while the touch is held, and release
 * stops it. A flick that begins on the board aims and plays the wind particle along the flick;
 * when no cutscene is playing and the active manager's common queue holds fewer than MAX_BALLS, it
 * also plays the wind cutscene and starts the air flow. While the flow is on, each physics step
 * pushes and spins six balls of the active manager. Handlers are attached in Awake and detached in
 * OnDestroy.
 */
using UnityEngine;
using System.Collections;
using TouchScript.Gestures;
using System;

public class JUGWindBoard : MonoBehaviour {
	
	private FlickGesture cmpFlickGesture;
	
	private PressGesture cmpPressGesture;
	
	private ReleaseGesture cmpReleaseGesture;
	
	private PanGesture cmpPanGesture;
	
	public ParticleSystem windParticle;
	
	public ParticleSystem pressWindParticle;
	
	public float windForce = 1;
	
	public float windDuration = 2;
	
	public JUGJugglerBallsManager ballsManager;
	
	public JUGJugglerBallsManager clubsManager;
	
	private Vector3 direction;
	
	private bool airFlowOn;
	
	private bool pressed;
	
	void Awake () {
		cmpFlickGesture = GetComponent<FlickGesture>() ;
		cmpPressGesture = GetComponent<PressGesture>() ;
		cmpReleaseGesture = GetComponent<ReleaseGesture>() ;
		cmpPanGesture = GetComponent<PanGesture>() ;
		cmpFlickGesture.Flicked += HandleFlicked;
		cmpPressGesture.Pressed += HandlePress;
		cmpReleaseGesture.Released += HandleReleased;
		cmpPanGesture.Panned += HandlePanned;
	}
	
	void OnDestroy()
	{
		cmpFlickGesture.Flicked -= HandleFlicked;
		cmpPressGesture.Pressed -= HandlePress;
		cmpReleaseGesture.Released -= HandleReleased;
		cmpPanGesture.Panned -= HandlePanned;
	}
	
	void HandlePress (object sender, EventArgs e)
	{
		Vector3 screenPosition = cmpPressGesture.ScreenPosition;
		// The touch is clamped to the display resolution and cast only against this board's
		// collider, up to 100 units, so touches elsewhere are ignored.
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(Mathf.Clamp(screenPosition.x, 0, Screen.currentResolution.width), Mathf.Clamp(screenPosition.y, 0, Screen.currentResolution.height), 0));
		RaycastHit hitInfo;
		if(this.collider.Raycast(ray, out hitInfo, 100f)) {
			pressed = true;
			// x is forced to 0, keeping the particle on the x = 0 plane at the hit's height and
			// depth.
			pressWindParticle.transform.position = new Vector3(0, hitInfo.point.y, hitInfo.point.z);
			pressWindParticle.Play();
		}
	}
	
	void HandlePanned (object sender, EventArgs e)
	{
		// Panning moves the particle only after a press that started on the board.
		if(pressed) {
			Vector3 screenPosition = cmpPanGesture.ScreenPosition;
			Ray ray = Camera.main.ScreenPointToRay(new Vector3(Mathf.Clamp(screenPosition.x, 0, Screen.currentResolution.width), Mathf.Clamp(screenPosition.y, 0, Screen.currentResolution.height), 0));
			RaycastHit hitInfo;
			if(this.collider.Raycast(ray, out hitInfo, 100f)) {
				pressWindParticle.transform.position = new Vector3(0, hitInfo.point.y, hitInfo.point.z);
			}
		}
	}
	
	void HandleReleased (object sender, EventArgs e)
	{
		pressed = false;
		pressWindParticle.Stop();
	}
	
	void HandleFlicked (object sender, EventArgs e)
	{
		if(JUGCinematics.Instance.activeJugglerIndex != 2) {
			// Subtracting the flick vector gives where the flick began, so it is the start of the
			// flick that must lie on the board.
			Vector3 screenPosition = cmpFlickGesture.ScreenPosition - cmpFlickGesture.ScreenFlickVector;
			Ray ray = Camera.main.ScreenPointToRay(new Vector3(Mathf.Clamp(screenPosition.x, 0, Screen.currentResolution.width), Mathf.Clamp(screenPosition.y, 0, Screen.currentResolution.height), 0));
			RaycastHit hitInfo;
			if(this.collider.Raycast(ray, out hitInfo, 100f)) {
				windParticle.transform.position = new Vector3(0, hitInfo.point.y, hitInfo.point.z);
				// Screen x maps to world z and screen y to world y; for example, a flick of (100,
				// 0) gives a direction of (0, 0, 1).
				direction = new Vector3(0, cmpFlickGesture.ScreenFlickVector.y, cmpFlickGesture.ScreenFlickVector.x).normalized;
				float angle = Vector3.Angle(Vector3.forward, direction);
				// Vector3.Angle is unsigned (0 to 180), so the flick's vertical sign is applied
				// here; a negative angle about world x tilts the particle's forward axis upward.
				if(cmpFlickGesture.ScreenFlickVector.y > 0) {
					angle = -angle;
				}
				windParticle.transform.rotation = Quaternion.AngleAxis(angle, Vector3.right);
				windParticle.Play();
				MasterAudio.PlaySoundAndForget("Wind");
				
				JUGJugglerBallsManager activeBallsManager = ActiveBallsManager();
				
				if(!JUGCinematics.Instance.PlayingCutscene && activeBallsManager.commonQueue.Count < JUGJugglerBallsManager.MAX_BALLS) {
					JUGCinematics.Instance.PlayWindCutscene();
					StartCoroutine(AirFlowCoroutine());
				}
			}
		}
	}
	
	void FixedUpdate () {
		if(airFlowOn) {
			
			JUGJugglerBallsManager activeBallsManager = ActiveBallsManager();
			
			// Null when the active juggler index is neither 0 nor 1, and then no force is applied.
			if(activeBallsManager != null) {
				// VelocityChange adds direction * windForce to the velocity on every step,
				// regardless of mass; at windForce 1 with 0.02 s steps, a 2 s flow adds up to 100
				// units/s.
				activeBallsManager.balls.ball1.rigidbody.AddForce(direction * windForce, ForceMode.VelocityChange);
				activeBallsManager.balls.ball2.rigidbody.AddForce(direction * windForce, ForceMode.VelocityChange);
				activeBallsManager.balls.ball3.rigidbody.AddForce(direction * windForce, ForceMode.VelocityChange);
				activeBallsManager.balls.ball4.rigidbody.AddForce(direction * windForce, ForceMode.VelocityChange);
				activeBallsManager.balls.ball5.rigidbody.AddForce(direction * windForce, ForceMode.VelocityChange);
				activeBallsManager.balls.ball6.rigidbody.AddForce(direction * windForce, ForceMode.VelocityChange);
				activeBallsManager.balls.ball1.rigidbody.AddTorque(direction * windForce, ForceMode.VelocityChange);
				activeBallsManager.balls.ball2.rigidbody.AddTorque(direction * windForce, ForceMode.VelocityChange);
				activeBallsManager.balls.ball3.rigidbody.AddTorque(direction * windForce, ForceMode.VelocityChange);
				activeBallsManager.balls.ball4.rigidbody.AddTorque(direction * windForce, ForceMode.VelocityChange);
				activeBallsManager.balls.ball5.rigidbody.AddTorque(direction * windForce, ForceMode.VelocityChange);
				activeBallsManager.balls.ball6.rigidbody.AddTorque(direction * windForce, ForceMode.VelocityChange);
			}
			
		}
	}
	
	private JUGJugglerBallsManager ActiveBallsManager() {
		if(JUGCinematics.Instance.activeJugglerIndex == 0) {
			return ballsManager;
		}
		if(JUGCinematics.Instance.activeJugglerIndex == 1) {
			return clubsManager;
		}
		return null;
	}
	
	private IEnumerator AirFlowCoroutine() {
		// The flow starts 0.1 s after the flick and lasts windDuration seconds.
		yield return new WaitForSeconds(0.1f);
		airFlowOn = true;
		yield return new WaitForSeconds(windDuration);
		airFlowOn = false;
	}
}
