/*
 * Base for juggler behaviours tied to one state on the Animator's layer 1. FixedUpdate calls
 * StartAnim once when the layer begins a transition into mecanimState, registering this behaviour
 * as the juggler's current one. It calls StopAnim once the layer is neither transiting to that
 * state nor in it.
 */
using UnityEngine;

public abstract class JUGJugglerAnimBase : MonoBehaviour {

	protected Animator cmpAnimator;
	public string mecanimState = "JugglingDefault";

	public virtual bool CanChangeAnimation { get { return true; } }

	public JUGBodyIKController bodyIKController;
	protected JUGJuggler cmpJuggler;

	private bool launchedState;

	public virtual void Awake() 
	{
		cmpAnimator = GetComponentInParent<Animator>();
		cmpJuggler = GetComponentInParent<JUGJuggler>();
	}

	public virtual void Start()
	{
	}

	public virtual void FixedUpdate()
	{
		if (IsTransitingToState() && !launchedState)
		{
			launchedState = true;
			cmpJuggler.SetCurrentJugglerAnim(this);
			StartAnim();
		}
		else if (launchedState && !IsTransitingToState() && !IsTransitingOrInState())
		{
			// This is reached as soon as a transition out begins, because during any transition
			// only the next state is checked; a state entered without a transition never starts.
			launchedState = false;
			StopAnim();
		}
	}

	public virtual void StartAnim() { }
	public virtual void StopAnim() { }

	protected bool IsTransitingToState()
	{
		return (cmpAnimator.IsInTransition(1) && cmpAnimator.GetNextAnimatorStateInfo(1).IsName(mecanimState));
	}

	protected bool IsTransitingOrInState()
	{
		return (cmpAnimator.IsInTransition(1) && cmpAnimator.GetNextAnimatorStateInfo(1).IsName(mecanimState)) || (!cmpAnimator.IsInTransition(1) && cmpAnimator.GetCurrentAnimatorStateInfo(1).IsName(mecanimState));
	}
	protected bool IsInState()
	{
		return (!cmpAnimator.IsInTransition(1) && cmpAnimator.GetCurrentAnimatorStateInfo(1).IsName(mecanimState));
	}
			
	protected bool IsExitingState()
	{
		return (cmpAnimator.GetCurrentAnimatorStateInfo(1).IsName(mecanimState) && cmpAnimator.IsInTransition(1));
	}

}
