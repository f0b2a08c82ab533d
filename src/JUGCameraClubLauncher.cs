using UnityEngine;
using System.Collections;
using TouchScript.Gestures.Simple;
using DG.Tweening;

/// <summary>
/// Launches a club from the camara screen with a short lite pan gesture.
/// The club is then considered serverd.
/// </summary>
public class JUGCameraClubLauncher : MonoBehaviour
{
	/// <summary>
	/// Seconds of flight; the launch velocity is solved so the club reaches throwTo after exactly
	/// this time. Must be above zero, it divides every velocity component.
	/// </summary>
	public float throwTime = 1.0f;
	public float torque = 100.0f;
	public Transform hidePosition;
	public Transform showPosition;
	public Transform throwTo;
	public bool notifyAndHide = true;
	public bool autoHide = true;
	public float maxTimeToHide = 6.0f;
	// Jugglers
	public JUGJugglerBallsManager ballsManager;
	// Help
	public Animator helpArrow;
	public ParticleSystem throwParticles;

	public Transform notifyTo;
	public string notifyMessage;

	public ParticleSystem[] helpParticles;

	private Quaternion defaultRotation;
	private Vector3 defaultScale;
	private Rigidbody ball;
	private WaitForFixedUpdate wait;
	private float timeToFall;
	private bool hidden = true;
	private bool clubServed = true;
	private SimplePanGesture panGesture;

	/// <summary>
	/// Absolute Time.time deadline, set to now plus maxTimeToHide on every request.
	/// </summary>
	private float timeToHide;		 // Sometimes the player don't throw the ball.
	private bool timeHidden;		 // Has expired the request of ball
	private bool cutsceneHidden;  // Is it hidden because the cutscene is playing?
	
	void Awake() 
	{
		wait = new WaitForFixedUpdate();
		panGesture = GetComponent<SimplePanGesture>();
		panGesture.PanStarted += HandlePanStarted;
		panGesture.PanCompleted += HandlePanCompleted;
		
		transform.position = hidePosition.position;
		defaultScale = transform.localScale;
		defaultRotation = transform.rotation;
	}
	
	/// <summary>
	/// Server a club, enabling the pan gesture
	/// </summary>
	public void RequestClub()
	{
		clubServed = false;
		hidden = false;
		Transform clubModel = 
			ballsManager.NextBallFromCommonQueue().
			GetComponent<JUGJugglerClubModel>().clubModel;
		// Takes both mesh and material from the next queued club, so the shown club matches the
		// one the juggler gets.
		GetComponent<MeshFilter>().mesh = 
			clubModel.GetComponent<MeshFilter>().mesh;
		renderer.material = 
			clubModel.renderer.material;
		
		timeToHide = Time.time + maxTimeToHide;
		timeHidden = false;

		// Move up
		transform.DOMove(showPosition.position, 1.0f).OnComplete(ShowHelp);
	}
	
	public void CancelRequest()
	{
		if(!clubServed)
		{
			clubServed = true;
			if(!hidden) HideAnimated();
		}
	}
	
	void Update()
	{
		// Only reacts while juggler 1 is active; any other index hides a pending request in the
		// else branch below.
		if(JUGCinematics.Instance.activeJugglerIndex == 1)
		{
			if(autoHide && ! clubServed)
			{
				// If playing a cut scene, don't play balls
				if( ! JUGCinematics.Instance.CanPlayCutscene())
				{
					// Marks why it hid, so the branch below can re-request once cutscenes are
					// allowed again.
					cutsceneHidden = true;
					timeHidden = false;
					if(!hidden) HideAnimated();
				}
				else if(cutsceneHidden && JUGCinematics.Instance.CanPlayCutscene())
				{
					cutsceneHidden = false;
					RequestClub();
				}
				
				// Hidden initial elements
				if(!hidden && Time.time > timeToHide &&
				   JUGCinematics.Instance.GetTrickNumber() >= 2)
				{
					// Flags a timed-out request, so the next touch or click brings the club back.
					timeHidden = true;
					HideAnimated();
				}
				// If has been hidden
				else if(timeHidden)
				{
					// And pressed touch or mouse
					if(Input.touchCount > 0 || Input.GetMouseButtonDown(0))
					{
						timeHidden = false;
						RequestClub();
					}
				}
			}
		}
		// If this jugglers is not showed, but has been requested
		else if(autoHide && ! hidden)
		{
			// Marks the request as served so it is not re-shown when this juggler becomes active
			// again.
			clubServed = true;
			HideAnimated();
		}
	}
	
	private void ShowHelp()
	{
		// The show tween can finish after a hide was started; this stops the help appearing on a
		// hidden club.
		if(!hidden)
		{
			helpArrow.SetBool("hidden", false);
			for(int i=0; i < helpParticles.Length; i++) 
			{
				helpParticles[i].Play(false);
			}
		}
	}
	
	private void HideHelp()
	{
		helpArrow.SetBool("hidden", true);
		for(int i=0; i < helpParticles.Length; i++) 
		{
			helpParticles[i].Stop(false);
		}
	}
	
	private void HandlePanStarted (object sender, System.EventArgs e)
	{
		// Blocks cutscenes while the club flies; NotifyAndHide clears the flag when the flight
		// ends.
		if(notifyAndHide) JUGCinematics.Instance.disallowCutscenes = true;
		clubServed = true;
		HideHelp();
	}
	
	private void HandlePanCompleted (object sender, System.EventArgs e)
	{
		// Usamos el factor de desaceleración para calcular la velocidad inicial
		float jumpY = throwTo.transform.position.y - transform.position.y;
		float gravityY = Physics.gravity.y;
		// vf = vo + g*t
		float velocityY = (jumpY / throwTime) - (gravityY * throwTime / 2);
		
		float jumpX = throwTo.transform.position.x- transform.position.x;
		// it's a uniform movement
		float velocityX = jumpX/throwTime;
		
		float jumpZ = throwTo.transform.position.z - transform.position.z;
		float velocityZ = jumpZ/throwTime;
		
		timeToFall = Time.fixedTime + throwTime;
		
		// A move tween still running (the launcher rising) would keep setting the position.
		transform.DOKill();
		rigidbody.isKinematic = false;
		rigidbody.AddForce(new Vector3(velocityX,velocityY,velocityZ), ForceMode.VelocityChange);
		// Relative torque on local x, so the club spins end over end about its own axis.
		rigidbody.AddRelativeTorque(new Vector3(torque,0,0));
		MasterAudio.PlaySoundAndForget("LaunchBall");
		// Particle
		throwParticles.Play();
		// Unparented so the burst stays where it started while the club flies; CompleteHide
		// parents it back.
		throwParticles.transform.SetParent(null);
		
		StartCoroutine(DetectFallCoroutine());
	}
	
	private IEnumerator DetectFallCoroutine()
	{
		while(Time.fixedTime < timeToFall)
		{
			yield return wait;
		}
		
		if(notifyAndHide)
		{
			// Move to the target and shrink
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
			rigidbody.isKinematic = true;
			Sequence mySequence = DOTween.Sequence();
			mySequence.Append(transform.DOMove(throwTo.position, 0.5f));
			// Inserted at 0 so the shrink runs together with the move rather than after it.
			mySequence.Insert(0.0f, transform.DOScale(Vector3.zero, 0.5f));
			mySequence.OnComplete(NotifyAndHide);
		}
		else {
			NotifyAndHide();
		}
	}
	
	private void NotifyAndHide()
	{
		if(notifyAndHide) JUGCinematics.Instance.disallowCutscenes = false;
		notifyTo.SendMessage(notifyMessage);
		
		if(notifyAndHide) Hide(false);
	}
	
	public void HideAnimated()
	{
		Hide(true);
	}
	
	public void Hide(bool animated=false)
	{
		hidden = true;
		HideHelp();
		rigidbody.isKinematic = true;
		
		if( ! animated)
		{
			transform.position = hidePosition.transform.position;
			CompleteHide();
		}
		else
		{
			transform.DOMove(hidePosition.position, 1.0f).OnComplete(CompleteHide);
		}
	}
	
	private void CompleteHide()
	{
		// Restores the scale the shrink tween set to zero, so the next request shows at full size.
		transform.localScale = defaultScale;
		transform.rotation = defaultRotation;
		throwParticles.transform.SetParent(transform);
		throwParticles.transform.localPosition = Vector3.zero;
	}
	
	public bool IsHidden()
	{
		return hidden;
	}
}
