/*
 * Juggler variant that hides its club launcher when swapped out.
 */
using UnityEngine;

[RequireComponent (typeof (Animator))]
public class JUGJuggler02 : JUGJuggler {
	
	public JUGCameraClubLauncher clubLauncher;
	
	public override void PrepareForGoingOut() {
		clubLauncher.Hide(true);
	}
	
}
