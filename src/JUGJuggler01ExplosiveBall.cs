/*
 * Self-destructing ball that moves toward a target transform. It goes off on reaching the target
 * or, failing that, when its timer runs out, playing an optional sound and particle effect and
 * then destroying itself.
 */
using UnityEngine;
using DG.Tweening;


public class JUGJuggler01ExplosiveBall : MonoBehaviour
{
	//Important variables
	public Transform target;
	public ParticleSystem explosionPrefab;
	//Debug variables
	private bool hitted = false;
	private float timeToExplode = 0;
	//Settings variables
	public bool autoExplode = true;
	public float distanceToHit = 0.5f;
	public float explodeTimer = 3;
	public string soundName = "Hit";

	void Start ()
	{
		// The deadline is set in physics time. For example, with explodeTimer 3 and a start at
		// fixedTime 10, the ball explodes after 13 even if it never hits.
		timeToExplode = Time.fixedTime + explodeTimer;
	}

	void FixedUpdate ()
	{
		if (!hitted && Vector3.Distance (transform.position, target.transform.position) < distanceToHit) {
			hitted = true;
			if (autoExplode) {
				Explode ();
			} else {
				GetComponent<Rigidbody>().Sleep();
				transform.DOShakePosition (5, 0.1f, 4);
			}
		}

		if (Time.fixedTime > timeToExplode) {
			Explode ();
		}
	}

	public void Explode ()
	{
		if (soundName != null) {
			MasterAudio.PlaySoundAndForget (soundName);
		}

		if (explosionPrefab != null) {
			Destroy(Instantiate (explosionPrefab, target.transform.position, Quaternion.identity).gameObject, 2); 
		}

        Destroy(gameObject);
	}

    void OnTriggerEnter(Collider collider) {
    }
}
