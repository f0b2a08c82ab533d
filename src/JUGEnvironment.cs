/*
 * Sends one of two side cars past the scene at random intervals: a coroutine started in Start
 * loops forever, waits between minTimeBetweenCars and maxTimeBetweenCars seconds, then recolours
 * the chosen car, snaps it to its start transform and tweens it to its end.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;

public class JUGEnvironment : MonoBehaviour {
	// Side cars references
	public Transform sideCar1;
	public Transform sideCar2;
	// Transforms
	public Transform fromTransform1;
	public Transform toTransform1;
	public Transform fromTransform2;
	public Transform toTransform2;
	// Tweene properties
	public float carTransitionTime = 5.0f;
	// Delays properties
	public float minTimeBetweenCars = 5.0f;
	public float maxTimeBetweenCars = 10.0f;

	// Use this for initialization
	void Start () {
		StartCoroutine(GenerateRandomCars());
	}
	
	void Update () {
	
	}

	IEnumerator GenerateRandomCars()
	{
		while(true)
		{
			yield return new WaitForSeconds(Random.Range(minTimeBetweenCars, maxTimeBetweenCars));
			
			// The integer overload of Random.Range excludes its upper bound, so this yields 0 or 1
			// and exactly one car moves per wait.
			int random01 = Random.Range (0,2);
			if(random01 == 0)
			{
				// Start moving car 1
				sideCar1.GetComponent<JUGCar>().ResetColor();
				sideCar1.position = fromTransform1.position;
				sideCar1.rotation = fromTransform1.rotation;
				// The pass takes carTransitionTime seconds at constant speed whatever the distance
				// between the two transforms.
				sideCar1.DOMove(toTransform1.position, carTransitionTime).SetEase(Ease.Linear).Play();
			}
			if(random01 == 1)
			{
				// Start moving car 2
				sideCar2.GetComponent<JUGCar>().ResetColor();
				sideCar2.position = fromTransform2.position;
				sideCar2.rotation = fromTransform2.rotation;
				sideCar2.DOMove(toTransform2.position, carTransitionTime).SetEase(Ease.Linear).Play();
			}
		}
	}
}
