/*
 * Sends a row of cars toward lower X in staggered waves; each finished move recolours the car,
 * teleports it to the far side and repeats until timePassing has elapsed, then every car eases
 * back to the position stored on the first launch.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;

public class JUGCars : MonoBehaviour {

	public Transform[] cars;
	public float moveDistance = 10.0f;
	public float moveBackDistance = 30.0f;
	public float timePassing = 5f;
	public float carsVelocity = 5.0f;
	public float maxDelay = 1.0f;
	private float targetX;
	private float targetBackX;
	private Vector3[] carsPositions;
	private float timeToStop;


	public void LaunchCars()
	{
		// Remember the initial cars positions 
		if(carsPositions == null)
		{
			carsPositions = new Vector3[cars.Length];
			for(int i=0; i<cars.Length; i++)
			{
				carsPositions[i] = cars[i].position;
			}
		}

		// Both targets are measured from the first car's current X, so every car shares one finish
		// point and one restart point.
		targetX = cars[0].position.x - moveDistance;
		targetBackX = cars[0].position.x + moveBackDistance;
		timeToStop = Time.time + timePassing;

		// Move cars
		float delayA=0.0f, delayB=0.0f;
		for(int i=0; i<cars.Length; i++)
		{
			// Even and odd cars keep separate running delays, so within each group a car starts no
			// earlier than the previous one; with maxDelay 1, draws of 0.3 then 0.5 give cars 0
			// and 2 delays of 0.3 and 0.8.
			delayA += i%2==0? Random.Range(0.0f, maxDelay): 0.0f;
			delayB += i%2==1? Random.Range(0.0f, maxDelay): 0.0f;
			// The lambda gets its own copy because it would otherwise capture the loop variable
			// shared by all iterations.
			int auxIndex = i;
			cars[i].DOMoveX(targetX, carsVelocity).
				SetSpeedBased().
				SetDelay(i%2==0? delayA: delayB).
				SetEase(Ease.InQuad).
				OnComplete( () => OnCarTweenCompleted(auxIndex) );
		}
	}

	private void OnCarTweenCompleted(int index)
	{
		Transform kart = cars[index];
		kart.GetComponent<JUGCar>().ResetColor();

		// Teleport to the other side
		Vector3 position = kart.position;
		position.x = targetBackX;
		kart.position = position;

		// If stil playing, repeat at the same position
		if(Time.time < timeToStop)
		{
			kart.DOMoveX(targetX, carsVelocity).
				SetSpeedBased().
					SetEase(Ease.Linear).
					OnComplete( () => OnCarTweenCompleted(index) );
		}
		else {
			// Return to the original place
			kart.DOMove(carsPositions[index], carsVelocity).
				SetSpeedBased().
				SetEase(Ease.OutQuad);
		}
	}

}
