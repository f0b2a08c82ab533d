using TalroLor.Ads;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manages the flying objects (Stones/Water balloos/Vain), throwing them, give the player gold o takes
/// lifes, and some other lawyering. 
/// </summary>
[RequireComponent(typeof(JUGMinigameJugglerObjectCreator))]
public class JUGMinigameManager : MonoBehaviour
{
	/// <summary>
	/// Falls back to Camera.main in Start when left unset.
	/// </summary>
	public Camera gameCamera;
	public JUGMinigameJugglerObject jugglerObjectPrefab;
	public JUGMinigameJugglerObject jugglerObjectGoldPrefab;
	public JUGMinigameJugglerObject jugglerObjectFirePrefab;

	public Graphic[] lifesImages;
	public RectTransform lineLimitImage;

	public Animator menuAnimator;
	public Text goldText;
	public Text gameOverGoldText;
	public Transform exitGameAlert;

	/// <summary>
	/// These are fractions of screen height. Only touches below the limit count. For example, 0.5
	/// means the lower half of the screen.
	/// </summary>
	public float defaultLineLimitPercent = 0.5f;
	public float minLineLimitPercent = 0.1f;
	/// <summary>
	/// Subtracted only from the drawn line, so the image sits slightly below the real limit.
	/// </summary>
	public float lineLimitErrorPercent = 0.05f;

	public float touchesForMinLineLimit = 10f;

	public float minTimeToFall = 2f;
	public float maxTimeToFall = 4f;

	/// <summary>
	/// Minimum horizontal jump, in screen pixels.
	/// </summary>
	public int minXJump = 100;

	public float minTorque = 45f;
	public float maxTorque = 90f;

	public Vector2 gravity = new Vector2(0, -9.8f);

	/// <summary>
	/// The maximun number of lifes.
	/// </summary>
	public int maxLifes = 3;
	/// <summary>
	/// The current number of lifes.
	/// </summary>
	int lifes = 3;

	/// <summary>
	/// If theres no more lifes.
	/// </summary>
	public bool NoLifes { get { return lifes == 0; } }

	/// <summary>
	/// GetRayIntersectionNonAlloc fills at most this many hits per touch. Any further hits are
	/// dropped.
	/// </summary>
	RaycastHit2D[] raycastHits = new RaycastHit2D[10];

	/// <summary>
	/// One slot for each index 0..4 thrown by ThrowObjectsCoroutine.
	/// </summary>
	JUGMinigameJugglerObject[] jugglerObjects = new JUGMinigameJugglerObject[5];

	Vector2[] positions = new Vector2[5];

	/// <summary>
	/// The main camera frustrum planes.
	/// </summary>
	Plane[] planes;
	/// <summary>
	/// The main camera frustrum planes.
	/// </summary>
	public Plane[] CameraPlanes { get { return planes; } }

	/// <summary>
	/// Has the game over screen been shown?
	/// </summary>
	private bool gameOverScreenShown = false;

	/// <summary>
	/// The amount of gold that the player has collected in this game.
	/// </summary>
	private int gold = 0;

	/// <summary>
	/// How many juggler objects are currently active.
	/// </summary>
	private int activeObjects = 0;

	/// <summary>
	/// List of objectparts that are already touched in this frame.
	/// </summary>
	ArrayList alreadyTouchedParts = new ArrayList();

	/// <summary>
	/// Current limit to let fly the objects in screen percent.
	/// </summary>
	float lineLimitPercent;
	/// <summary>
	/// Current limit to let fly the objects in screen percent for rendering purposes.
	/// </summary>
	float lineLimitAnimatedPercent;

	/// <summary>
	/// The previous Physics2D gravity.
	/// </summary>
	Vector3 previousGravity;

	/// <summary>
	/// Coroutine that throws the objects
	/// </summary>
	private IEnumerator throwObjectsCoroutine;

	/// <summary>
	/// Juggler creator
	/// </summary>
	JUGMinigameJugglerObjectCreator objectCreator;
	
	#region Unity Methods
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		name = "MinigameManager";

		objectCreator = GetComponent<JUGMinigameJugglerObjectCreator>();
	}

	/// <summary>
	/// Initialize this instance.
	/// </summary>
	void Start()
	{
		if(gameCamera == null)
			gameCamera = Camera.main;

		// Computed once here. Later camera changes are not reflected.
		planes = GeometryUtility.CalculateFrustumPlanes(gameCamera);

		// Physics2D.gravity is global, so it is saved here and restored in OnDestroy.
		// GetImpulseToApply assumes this same gravity value.
		previousGravity = Physics2D.gravity;
		Physics2D.gravity = gravity;

		StartGame();

		// The banner stays for the manager's lifetime and is hidden in OnDestroy.
		CKAdManager.Instance.DisplayBanner(BannerPosition.BottomCenter, BannerType.Phone);
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy()
	{
		Physics2D.gravity = previousGravity;

		CKAdManager.Instance.HideBanner();
	}

	/// <summary>
	/// Start a new game.
	/// </summary>
	private void StartGame()
	{
		MasterAudio.StartPlaylist("Circus");
		// Jumps straight to full volume, undoing the fade-out at game over.
		MasterAudio.FadePlaylistToVolume(1f, 0f);

		lifes = maxLifes;
		lineLimitPercent = defaultLineLimitPercent;
		gold = 0;
		goldText.text = "0";

		foreach (Graphic image in lifesImages)
			image.enabled = true;

		objectCreator.CreateObjectsForNewGame();

		// The enumerator is kept so CheckGameOver can stop this exact coroutine.
		throwObjectsCoroutine = ThrowObjectsCoroutine();
		StartCoroutine(throwObjectsCoroutine);
	}

	/// <summary>
	/// Check and update if the game has come to an end
	/// </summary>
	void CheckGameOver()
	{
		// Game over also waits for every active object to leave the screen. The flag keeps this
		// block to once per game, since it runs every frame.
		if (lifes == 0 && !gameOverScreenShown && activeObjects == 0)
		{
			StopCoroutine(throwObjectsCoroutine);

			gameOverGoldText.text = gold.ToString();
			gameOverScreenShown = true;
			menuAnimator.Play("GameOver");
			// Gold is credited to the store only here, once per game.
			Soomla.Store.StoreInventory.GiveItem("gold", gold);

			CKAdManager.Instance.DisplayZoneAd("MINIGAME_COMPLETED");

			MasterAudio.FadePlaylistToVolume(0f, 1f);
		}
	}

	/// <summary>
	/// Restarts the game.
	/// </summary>
	private void RestartGame()
	{
		// Cleared before StartGame so CheckGameOver can trigger again.
		gameOverScreenShown = false;
		menuAnimator.Play("Restart");
		StartGame();
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update()
	{
		ThrowTouchedJugglerObjects();

		UpdateLineLimit();

		CheckGameOver();

		if (!gameOverScreenShown)
		{
			// Escape pauses and shows the alert. Time resumes only once something else deactivates
			// the alert. After game over, timeScale is left alone.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				Time.timeScale = 0f;

				exitGameAlert.gameObject.SetActive(true);
			}

			if (!exitGameAlert.gameObject.activeSelf)
			{
				Time.timeScale = 1f;
			}
		}
	}
	#endregion

	/// <summary>
	/// Check the touch positions and throws their flying objects.
	/// </summary>
	void ThrowTouchedJugglerObjects()
	{
		// Cleared each frame so a part reacts at most once per frame, even when several touches
		// hit it.
		alreadyTouchedParts.Clear();
		int count = GetTouchPositions();
		for (int i = 0; i < count; i++)
		{
			Vector3 position = positions[i];
			if (CheckPositionBelowLine(position))
			{
				ArrayList touchedPartObjects = GetTouchedObjectParts(position);
				foreach (JUGMinigameJugglerObjectPart jugglerObjectPart in touchedPartObjects)
				{
					if (!alreadyTouchedParts.Contains(jugglerObjectPart))
					{
						alreadyTouchedParts.Add(jugglerObjectPart);
						OnTouchedObjectPart(jugglerObjectPart);
					}
				}
			}
		}
	}

	/// <summary>
	/// Updates the inverted line to let the flying objects pass.
	/// </summary>
	private void UpdateLineLimit()
	{
		// Eases 5% of the remaining distance per frame, so the speed depends on frame rate.
		lineLimitAnimatedPercent = Mathf.Lerp(lineLimitAnimatedPercent, lineLimitPercent, 0.05f);
		lineLimitImage.anchorMax = new Vector2(1f, lineLimitAnimatedPercent - lineLimitErrorPercent);
	}

	#region Juggler objects creation and throwing
	/// <summary>
	/// Throw times are 1s, 4s, 16s, 31s and 34s. Later objects are skipped once no lives remain.
	/// </summary>
	private IEnumerator ThrowObjectsCoroutine()
	{
		yield return new WaitForSeconds(1f);
		CreateAndThrowNewJugglerObject(0);
		yield return new WaitForSeconds(3f);
		if(!NoLifes) CreateAndThrowNewJugglerObject(1);
		yield return new WaitForSeconds(12f);
		if(!NoLifes) CreateAndThrowNewJugglerObject(2);
		yield return new WaitForSeconds(15f);
		if(!NoLifes) CreateAndThrowNewJugglerObject(3);
		yield return new WaitForSeconds(3f);
		if(!NoLifes) CreateAndThrowNewJugglerObject(4);
	}

	/// <summary>
	/// Creates and throws new juggler object.
	/// </summary>
	private void CreateAndThrowNewJugglerObject(int index)
	{
		JUGMinigameJugglerObject jugglerObject = objectCreator.GetObjectForIndex(index);
		jugglerObject.gameObject.SetActive(true);
		jugglerObjects[index] = jugglerObject;
		jugglerObject.gameObject.name = "JugglerObject" + index;
		// z = index gives each object its own depth. ThrowNewObject keeps this z.
		jugglerObject.transform.position = new Vector3(0f, 0f, index);
		ThrowNewObject(jugglerObject);
	}

	/// <summary>
	/// Throws new juggler object.
	/// </summary>
	private void ThrowNewObject(JUGMinigameJugglerObject jugglerObject)
	{
		// Balanced by the decrement in NotifyObjectOutOfScreen. CheckGameOver needs it back at 0.
		activeObjects++;

		float randomScreenX = Random.Range(0f, Screen.width);
		// The object starts a few pixels below the bottom screen edge, at a random x.
		float randomScreenY = Random.Range(-2f, -4f);
		Vector3 screenFallPosition = new Vector3(randomScreenX, randomScreenY, 0f);
		Vector3 fallPosition = gameCamera.ScreenToWorldPoint(screenFallPosition);
		fallPosition.z = jugglerObject.transform.position.z;
		jugglerObject.transform.position = fallPosition;
		ThrowObject(jugglerObject);
	}

	/// <summary>
	/// Throws a fall object.
	/// </summary>
	/// <param name="jugglerObjectPart">Juggler object.</param>
	private void OnTouchedObjectPart(JUGMinigameJugglerObjectPart jugglerObjectPart)
	{
		// After the last life is lost, touches do nothing.
		if (NoLifes)
			return;

		// Gold is checked first, so a part flagged both gold and damaging never damages. Fire
		// touches do not shrink the line, and the damage resets it.
		if (jugglerObjectPart.givesGold)
		{
			MasterAudio.PlaySoundAndForget("Coins");
			ReduceLineLimitPercent();
			IncreaseGold();
			ThrowObject(jugglerObjectPart.jugglerObject);
		}

		else if (jugglerObjectPart.damages)
		{
			MasterAudio.PlaySoundAndForget("FireTouched");
			ThrowObject(jugglerObjectPart.jugglerObject);
			TakeDamage();
		}

		else
		{
			MasterAudio.PlaySoundAndForget("CartoonThrow");
			ReduceLineLimitPercent();
			ThrowObject(jugglerObjectPart.jugglerObject);
		}
	}

	/// <summary>
	/// The player loses one life.
	/// </summary>
	private void TakeDamage()
	{
		// Clamped at 0. The image at the new count is hidden, e.g. 3 lives to 2 hides image 2.
		// lifesImages needs at least maxLifes entries.
		lifes = Mathf.Max(lifes - 1, 0);
		lifesImages[lifes].enabled = false;

		// Losing a life resets the line. At zero lives the line is 0, so no touch is below it.
		if (lifes > 0)
			lineLimitPercent = defaultLineLimitPercent;
		else
			lineLimitPercent = 0f;
	}
	#endregion

	#region Touch relative methods
	/// <summary>
	/// Increase the amount of gold that the player has collected.
	/// </summary>
	public void IncreaseGold()
	{
		// Each gold touch is worth 2.
		gold += 2;
		goldText.text = gold.ToString();
	}

	/// <summary>
	/// Reduces the line limit percent.
	/// </summary>
	private void ReduceLineLimitPercent()
	{
		// Each touch shrinks the line by (default - min) / touches. With the defaults, (0.5 - 0.1)
		// / 10 = 0.04 per touch, reaching 0.1 after ten touches.
		this.lineLimitPercent = Mathf.Clamp(lineLimitPercent - ((defaultLineLimitPercent - minLineLimitPercent) / touchesForMinLineLimit), minLineLimitPercent, defaultLineLimitPercent);
	}

	/// <summary>
	/// Throws a juggler object.
	/// </summary>
	private void ThrowObject(JUGMinigameJugglerObject jugglerObject)
	{
		Vector3 fallTargetPosition = GetNewTargetFallPositionForObject(jugglerObject);
		float timeToFall = GetTimeToFallForObject(jugglerObject);
		Vector2 force = GetImpulseToApply(jugglerObject, fallTargetPosition, timeToFall);

		jugglerObject.rigidbody2D.AddForce(force, ForceMode2D.Impulse);
		// Spin is cleared first so the new torque sets it from zero. Random.Range(0, 2) picks
		// either sign with equal odds.
		jugglerObject.rigidbody2D.angularVelocity = 0f;
		jugglerObject.rigidbody2D.AddTorque((Random.Range(0, 2) == 0 ? 1f : -1f) * Random.Range(minTorque, maxTorque), ForceMode2D.Impulse);

		jugglerObject.Throw();
	}

	/// <summary>
	/// Gets the touch positions.
	/// </summary>
	/// <returns>The touch positions.</returns>
	private int GetTouchPositions()
	{
		int count = 0;

		// Get mouse position
		if (Input.GetMouseButtonDown(0))
			positions[count++] = Input.mousePosition;

		// Get touch positions
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began && count < positions.Length)
				positions[count++] = touch.position;
		}

		return count;
	}

	/// <summary>
	/// Checks if the position is below the defined line and therefore we can touch it.
	/// </summary>
	/// <returns><c>true</c>, if the position is below the defined line <c>false</c> otherwise.</returns>
	/// <param name="position">Position.</param>
	private bool CheckPositionBelowLine(Vector2 position)
	{
		// Screen y starts at the bottom. For example, with 1920 px and 0.5, only y < 960 counts.
		float screenHeight = Screen.height;
		int line = (int)(screenHeight * lineLimitPercent);
		Debug.Log(position.y + " vs " + line);
		return position.y < line;
	}

	/// <summary>
	/// Gets the touched object parts.
	/// </summary>
	/// <returns>The touched object parts.</returns>
	/// <param name="position">Position.</param>
	private ArrayList GetTouchedObjectParts(Vector2 position)
	{
		ArrayList touchedObjectParts = new ArrayList();

		Ray ray = gameCamera.ScreenPointToRay(new Vector3(position.x, position.y, 0f));
		// Only hits carrying a JUGMinigameJugglerObjectPart are returned.
		int count = Physics2D.GetRayIntersectionNonAlloc(ray, raycastHits);
		for (int i = 0; i < count; i++)
		{
			RaycastHit2D hit = raycastHits[i];
			JUGMinigameJugglerObjectPart jugglerObjectPart = hit.collider.GetComponent<JUGMinigameJugglerObjectPart>();
			if (jugglerObjectPart != null)
				touchedObjectParts.Add(jugglerObjectPart);
		}
		
		return touchedObjectParts;
	}
	#endregion

	#region Fall and forces calculations
	/// <summary>
	/// Gets a world position for a new target fall position.
	/// </summary>
	/// <returns>A world position.</returns>
	private Vector2 GetNewTargetFallPositionForObject(JUGMinigameJugglerObject jugglerObject)
	{
		Vector3 position = jugglerObject.transform.position;
		Vector3 screenPosition = gameCamera.WorldToScreenPoint(position);

		int pixel = (int)screenPosition.x;
		int width = Screen.width;
		float percent = Mathf.Clamp01((float)pixel / width);
		// An object on the left half lands at least minXJump px right and past mid-screen; one on
		// the right half mirrors this. For example, width 1080 and pixel 200 give a range of [540,
		// 1080), clamped to within half a width, so 540..740.
		int newMinPixel = percent < 0.5f ? Mathf.Clamp(pixel + minXJump, width / 2, width) : Mathf.Clamp(pixel - minXJump, 0, width / 2);
		int newScreenPixel = percent < 0.5f ? Random.Range(newMinPixel, width) : Random.Range(0, newMinPixel);
		newScreenPixel = Mathf.Clamp(newScreenPixel, pixel - width / 2, pixel + width / 2);

		// Screen y 0 means the target is the bottom edge.
		Vector3 newScreenPosition = new Vector3(newScreenPixel, 0f, screenPosition.z);
		Vector3 newPosition = gameCamera.ScreenToWorldPoint(newScreenPosition);

		return new Vector2(newPosition.x, newPosition.y);
	}

	/// <summary>
	/// Gets the time that the object will take to fall using it's position.
	/// </summary>
	/// <returns>The time to fall.</returns>
	/// <param name="jugglerObject">Juggler object.</param>
	private float GetTimeToFallForObject(JUGMinigameJugglerObject jugglerObject)
	{
		Vector3 position = jugglerObject.transform.position;
		Vector3 screenPosition = gameCamera.WorldToScreenPoint(position);

		int pixel = (int)screenPosition.y;
		int height = Screen.height;
		float percent = Mathf.Clamp01((float)pixel / height);

		// Lower objects fly longer. With 2..4s, the bottom gives 2.5..4s and the top gives exactly
		// 2s.
		return minTimeToFall + (maxTimeToFall - minTimeToFall) * (1f - percent) * Random.Range(0.25f, 1f);
	}

	/// <summary>
	/// Gets the force to apply to the object to reach the target position in the target time.
	/// </summary>
	/// <returns>The Force to apply.</returns>
	/// <param name="jugglerObject">Juggler object.</param>
	/// <param name="fallPosition">Fall position.</param>
	/// <param name="timeToFall">Time to fall.</param>
	private Vector2 GetImpulseToApply(JUGMinigameJugglerObject jugglerObject, Vector2 fallPosition, float timeToFall)
	{
		float positionDeltaY = fallPosition.y - jugglerObject.transform.position.y;

		float gravityValue = this.gravity.y;
		// From Δy = v·t + g·t²/2. For example, Δy = 0, t = 2 and g = -9.8 give v = 9.8.
		float velocityY = positionDeltaY / timeToFall - (gravityValue * timeToFall) / 2f;
		float forceY = velocityY * jugglerObject.rigidbody2D.mass;
		forceY += -jugglerObject.rigidbody2D.velocity.y * jugglerObject.rigidbody2D.mass;

		float positionDeltaX = fallPosition.x - jugglerObject.transform.position.x;
		// Horizontal speed is constant, since gravity is vertical only.
		float velocityX = positionDeltaX / timeToFall;
		float forceX = velocityX * jugglerObject.rigidbody2D.mass;
		forceX += -jugglerObject.rigidbody2D.velocity.x * jugglerObject.rigidbody2D.mass;

		return new Vector2(forceX, forceY);
	}
	#endregion

	#region Juggler Object Raise Callback
	/// <summary>
	/// Notifies when a juggler object is out of the Game area.
	/// </summary>
	/// <param name="jugglerObject">Juggler object.</param>
	public void NotifyObjectOutOfScreen(JUGMinigameJugglerObject jugglerObject)
	{
		// Leaving the screen costs a life. The object is relaunched only while lives remain.
		jugglerObject.rigidbody2D.Sleep();
		jugglerObject.gameObject.SetActive(false);
		activeObjects--;

		TakeDamage();

		if (!NoLifes)
			StartCoroutine(RelaunchObjectCoroutine(jugglerObject));
	}

	private IEnumerator RelaunchObjectCoroutine(JUGMinigameJugglerObject jugglerObject)
	{
		yield return new WaitForSeconds(1.5f);
		// Checked again after the delay, since another object may have taken the last life.
		if (!NoLifes)
		{
			jugglerObject.gameObject.SetActive(true);
			jugglerObject.rigidbody2D.velocity = Vector2.zero;
			jugglerObject.rigidbody2D.angularVelocity = 0f;
			ThrowNewObject(jugglerObject);
		}
	}
	#endregion

	#region Game Interaction
	public void OnRestartGame()
	{
		RestartGame();
	}

	public void OnExitGame()
	{
		// timeScale survives the scene load, so it is restored from any pause first.
		Time.timeScale = 1f;
		Application.LoadLevel("Juggler");
	}
	#endregion
}
