/*
 * A hands animation that pays the player: it sets JUGJuggler03FireBallsTarget.EnableFire to false,
 * and its right hand starts GiveCoins, relaxes while the state lasts and fades the music 3 seconds
 * later.
 */
using UnityEngine;
using System.Collections;
using TalroLor.Ads;
using Soomla.Store;

public class JUGJugglerAllGetMoney : JUGJugglerHandsAnimBase {

	public ParticleSystem coinsParticle;
	public float firstPause = 0.2f;
	public float secondPause = 1f;
	public int coinsPerCar = 5;

	public override void StartAnim ()
	{
		base.StartAnim();
		JUGJuggler03FireBallsTarget.EnableFire = false;
	}

	protected override IEnumerator RightHandCoroutine ()
	{
		// Animation has already right positions
		MoveRightHandByIK(0.25f);

		StartCoroutine(GiveCoins());

		while (IsTransitingOrInState())
		{
			yield return StartCoroutine(rightHandController.Relax(0.1f));
		}
		MoveRightHandByAnimator(0.25f);

		yield return new WaitForSeconds(3f);

		JUGJugglerMusicManager.CurrentManager.FadeAndStopJugglerMusic();

	}

	protected override IEnumerator LeftHandCoroutine ()
	{
		// Yielding 0 waits one frame, so the left hand is marked busy and freed almost at once.
		yield return 0;
	}

	/// <summary>
	/// With the defaults this gives 5 gold at 0.2 seconds and 5 more at 1.2 seconds, 10 in all,
	/// then shows the GET_COINS zone ad at 6.2 seconds, running apart from the hand coroutine.
	/// </summary>
	IEnumerator GiveCoins()
	{
		yield return new WaitForSeconds(firstPause);
		coinsParticle.Play(true);
		MasterAudio.PlaySoundAndForget("Coins");
		StoreInventory.GiveItem("gold", coinsPerCar);
		yield return new WaitForSeconds(secondPause);
		coinsParticle.Play(true);
		MasterAudio.PlaySoundAndForget("Coins");
		StoreInventory.GiveItem("gold", coinsPerCar);

		yield return new WaitForSeconds(5f);
		CKAdManager.Instance.DisplayZoneAd("GET_COINS");
	}
}
