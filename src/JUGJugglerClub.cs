/*
 * Club version of the ball. Instead of a random torque it spins its model about local y one full
 * turn during the flight, and snaps the model back to identity rotation after the catch time.
 */
using UnityEngine;

public class JUGJugglerClub : JUGJugglerBall {
	
	protected float rotationIncrement;
	protected JUGJugglerClubModel cmpClubModel;
	
	bool resetRotation;
	
	public override void Start() {
		base.Start();
		cmpClubModel = GetComponent<JUGJugglerClubModel>();
	}
	
	protected override void FixedUpdate() {
		if (Time.fixedTime < timeToFall) {
			cmpClubModel.clubModel.Rotate(new Vector3(0, rotationIncrement*Time.fixedDeltaTime, 0), Space.Self);
		} else if (resetRotation) {
			resetRotation = false;
			cmpClubModel.clubModel.localRotation = Quaternion.identity;
		}
		base.FixedUpdate();
	}
	
	public override void ApplyRotation(float time) {
		resetRotation = true;
		// Spreads 360 degrees over the flight up to the catch time; example: a 1 s throw with 0.02
		// fixed steps gives 360/0.94 ≈ 383 degrees per second.
		rotationIncrement = 360f / (time - (3f * Time.fixedDeltaTime));
	}
	
}
