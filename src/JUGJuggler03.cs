using UnityEngine;

[RequireComponent (typeof (Animator))]
public class JUGJuggler03 : JUGJuggler {

	public float touchTimeToFire = 0.2f;
	
	private float timeCounter = 0;
	
	protected override void Update() {
		base.Update();
		
		// Only reacts while the juggler at cinematics index 2 is active and a cutscene can start.
		if (JUGCinematics.Instance.activeJugglerIndex == 2 && JUGCinematics.Instance.CanPlayCutscene()) {
			// Touch and mouse feed the same counter; the mouse is read only while no touch is
			// down, so a touch also reported as mouse button 0 counts once.
			if (Input.touchCount > 0) {
				var touch = Input.GetTouch(0);
				if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved) {
					timeCounter += Time.deltaTime;
					// Holding longer than touchTimeToFire (0.2 s) fires the trick, then the
					// counter restarts, so a long hold repeats it.
					if (timeCounter > touchTimeToFire) {
						JUGCinematics.Instance.PlayCutscene(JUGCinematics.CinematicType.FIRST_TRICK_CUTSCENE);
						timeCounter = 0;
					}
				} else {
					timeCounter = 0;
				}
			} else if (Input.GetMouseButton(0)) {
				timeCounter += Time.deltaTime;
				if (timeCounter > touchTimeToFire) {
					JUGCinematics.Instance.PlayCutscene(JUGCinematics.CinematicType.FIRST_TRICK_CUTSCENE);
					timeCounter = 0;
				}
			} else {
				timeCounter = 0;
			}
		}
	}
	
}
