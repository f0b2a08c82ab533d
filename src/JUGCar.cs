using UnityEngine;
using TouchScript.Gestures;

public class JUGCar : MonoBehaviour {

	public CarModel[] carModels;
	public float rotationPerSecond;
	private CarModel currentCarModel;
	private TapGesture cmpTapGesture;
	public bool irritating = false;
	private float irritatingEndTime;
	public Transform throwClubTarget;
	/// <summary>
	/// Static, so two taps within one second on any two cars count as a double honk.
	/// </summary>
	public static float lastClaxonTime;

	void Start () {
		MasterAudio.PlaySound3DAndForget("Engine", transform);
		cmpTapGesture = GetComponent<TapGesture>();
		cmpTapGesture.Tapped += new System.EventHandler<System.EventArgs> (HandleTapped);
		currentCarModel = carModels[0] ;
		ResetColor();
	}
	
	void HandleTapped (object sender, System.EventArgs e)
	{
		MasterAudio.PlaySound3DAndForget("Horn", transform);
		// Check if it's irritanting if the double tap
		// Two honks less than a second apart start the angry cutscene and mark this car irritating
		// for five seconds.
		if(Time.time-lastClaxonTime < 1.0f)
		{
			// Go to angry scene
			GameObject.FindObjectOfType<JUGCinematics>().PlayCarClaxionCutscene();
			irritating = true;
			irritatingEndTime = Time.time + 5.0f;
		}
		lastClaxonTime = Time.time;
	}

	void Update() {
		foreach(Transform wheelMesh in currentCarModel.wheels)
		{
			wheelMesh.Rotate(Vector3.right, rotationPerSecond * Time.deltaTime);
		}
		if(irritating && Time.time > irritatingEndTime) {
			irritating = false;
		}

	}

	public void ResetColor() {
		if(currentCarModel != null) {
			currentCarModel.car.gameObject.SetActive(false);
		}

		// Picks any model, maybe the same one again; carModels must not be empty.
		currentCarModel = carModels[Random.Range(0,carModels.Length)];
		currentCarModel.car.gameObject.SetActive(true);
	}

	[System.Serializable]
	public class CarModel {
		public Transform car;
		public Transform[] wheels;
	}
}
