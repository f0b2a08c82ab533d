/*
 * Component that steers a thrown club's fate at its target. Each physics step it checks whether
 * the club is within distanceToHit of the target; on that hit it either explodes at once or, with
 * autoExplode off, sleeps its rigidbody and shakes in place. A separate fuse set in Start calls
 * Explode once Time.fixedTime passes it, and the exploded flag keeps either path from exploding a
 * second time. After a hit the club spins about its local x axis every step.
 */
using UnityEngine;
using DG.Tweening;

public class JUGJuggler02ExplosiveClub : MonoBehaviour {

	public bool autoExplode = true;
	public Transform target;
	public string soundName = "BigHit";
	
	public ParticleSystem explosionPrefab;
	public Transform fireworkPrefab;

	public float distanceToHit = 0.35f;
	public float explodeTimer = 3.0f;
	public float rotationSpeed = 1400;
	public float destroyDelay = 0;

	private bool hitted = false;
	private bool fireworkCreated = false;
	private bool exploded = false;
	private float timeToExplode;


	void Start() {
		// An absolute deadline: a club started at fixed time 12.0 with the default 3 s fuse
		// explodes on the first step after 15.0.
		timeToExplode = Time.fixedTime + explodeTimer;

		// make it smaller
		transform.localScale = transform.localScale * 0.75f;
	}

	void FixedUpdate () {

		if (!hitted) {
			// target must be assigned before the first physics step, since it is read here on
			// every step until a hit.
			if (Vector3.Distance(transform.position, target.transform.position) < distanceToHit) {
				hitted = true;

				if (autoExplode) {

					if (!exploded) {
						Explode();
					}

				} else {
					rigidbody.Sleep();
					transform.DOShakePosition(5, 0.1f, 4);
				}
			}
		}

		if (Time.fixedTime > timeToExplode) {
			if (!exploded) {
				Explode();
			}
		}
		
		if (hitted) {
			// Inside FixedUpdate, Time.deltaTime returns the fixed step, so at 1400 degrees per
			// second and a 0.02 s step the club turns 28 degrees per step.
			transform.Rotate(Vector3.right, rotationSpeed * Time.deltaTime);
		}

	}

	public void Explode() {
		exploded = true;
		if (soundName != null) {
			MasterAudio.PlaySoundAndForget(soundName);
		}
		if (explosionPrefab != null) {
			// The explosion is spawned at the target, not at the club, and its object is destroyed
			// after 2 s.
			Destroy(Instantiate(explosionPrefab, target.transform.position, Quaternion.identity).gameObject, 2);
		}

		// The firework child is added only when auto-explode is off, and fireworkCreated keeps it
		// to one.
		if (!autoExplode && fireworkPrefab) {
			if (!fireworkCreated) {
				Transform firework = Instantiate(fireworkPrefab) as Transform;
				firework.SetParent(transform);
				firework.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
				firework.localPosition = new Vector3(0, 0.07f, -0.18f);

				fireworkCreated = true;
			}
		}

		Invoke("StopParticles", destroyDelay-0.5f);
		// With the default destroyDelay of 0, the club is destroyed at the end of the current
		// frame.
		Destroy(gameObject, destroyDelay);
	}

	public void StopParticles() {
		ParticleSystem[] particles =  GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem p in particles) {
			p.Stop();
		}

		transform.DOScale(Vector3.zero, 0.5f);
	}

	void OnTriggerEnter (Collider collider)
	{
		
	}
}
