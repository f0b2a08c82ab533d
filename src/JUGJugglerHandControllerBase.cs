/*
 * Base for hand controllers. Subclasses supply the ball preparation, throw, catch and relax steps.
 * StartHandAnim registers the controller with its notifier so that arriving balls reach
 * OnBallReceived. Ball requests pass to the balls manager under this hand's type.
 */
using UnityEngine;
using System.Collections;

public abstract class JUGJugglerHandControllerBase: MonoBehaviour {

	public JUGJugglerHandNotifier notifier;
	
	public JUGJugglerFakeBall fakeBall;

	protected JUGJugglerAnimBase cmpAnimation;
	
	protected JUGJugglerBallsManager ballsManager;
	
	public HandType handType;

	public virtual void Start () {
		// Searches the whole hierarchy under the root object for the balls manager.
		ballsManager = transform.root.GetComponentInChildren<JUGJugglerBallsManager>();
	}

	public virtual void StartHandAnim(JUGJugglerAnimBase animation) {
		cmpAnimation = animation;
		// Until the first StartHandAnim the notifier has no controller to forward arrivals to.
		notifier.controller = this;
	}

	public virtual void StopHandAnim() {
	}
	
	public abstract void PrepareBall();

	public abstract IEnumerator ThrowBall(JUGJugglerHandCatcher toCatchPosition, float airTime, float throwTime);
	public abstract IEnumerator CatchBall(JUGJugglerHandCatcher atCatchPosition, float nextThrowTime = 0);

	public abstract IEnumerator Relax(float time);

	public abstract void OnThrow();
	public abstract void OnCatch();
	public abstract void OnRelax();

	/// <summary>
	/// True accepts the ball into the catch; false leaves it waiting at the catch point.
	/// </summary>
	public abstract bool OnBallReceived(JUGJugglerBall ball);

	/// <summary>
	/// Hides the fake ball once the delay has passed.
	/// </summary>
	public IEnumerator HideFakeBallCoroutine(float delay) {
		yield return new WaitForSeconds(delay);
		fakeBall.Disable();
	}

	public JUGJugglerBall DequeueNextBall() {
		return ballsManager.DequeueForHand(handType);
	}
	
	public void EnqueBall(JUGJugglerBall ball) {
		ballsManager.EnqueueForHand(handType, ball);
	}

	public void ReturnAllBalls() {
	}

}
