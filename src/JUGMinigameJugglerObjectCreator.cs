/*
 * Builds the juggler objects for a minigame round from the prefabs the player may use. Awake
 * filters each prefab list once, by store balance, and CreateObjectsForNewGame destroys the
 * previous round's objects and instantiates five inactive ones picked at random. GetObjectForIndex
 * then reads them by position: 0 is the fire stick, 1 and 4 come from the gold ball list, 2 is the
 * ball and 3 the clubs.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;

public class JUGMinigameJugglerObjectCreator : MonoBehaviour {
	
	[System.Serializable]
	public struct PrefabItemPair
	{
		public JUGMinigameJugglerObject prefab;
		/// <summary>
		/// An empty itemId makes the prefab available without any store item.
		/// </summary>
		public string itemId;
	}

	public PrefabItemPair[] goldBallPrefabs;
	
	public PrefabItemPair[] ballPrefabs;
	
	public PrefabItemPair[] clubsPrefabs;
	
	public PrefabItemPair[] fireStickPrefabs;
	
	private List<JUGMinigameJugglerObject> availableGoldBallPrefabs;
	
	private List<JUGMinigameJugglerObject> availableBallPrefabs;
	
	private List<JUGMinigameJugglerObject> availableClubsPrefabs;
	
	private List<JUGMinigameJugglerObject> availableFireStickPrefabs;
	
	private JUGMinigameJugglerObject[] jugglerObjects;
	
	void Awake() {
		// Availability is computed only here, so balances that change later do not affect these
		// lists.
		availableGoldBallPrefabs = GetAvailablePrefabs(goldBallPrefabs);
		availableBallPrefabs = GetAvailablePrefabs(ballPrefabs);
		availableClubsPrefabs = GetAvailablePrefabs(clubsPrefabs);
		availableFireStickPrefabs = GetAvailablePrefabs(fireStickPrefabs);
	}
	
	public void CreateObjectsForNewGame() {
		if(jugglerObjects != null) {
			foreach(JUGMinigameJugglerObject item in jugglerObjects) {
				Destroy(item.gameObject);
			}
		}
		// Random.Range with ints excludes the upper bound, giving an index from 0 to Count-1; an
		// empty list makes the indexer throw.
		JUGMinigameJugglerObject fireStick = Instantiate(availableFireStickPrefabs[Random.Range(0, availableFireStickPrefabs.Count)]) as JUGMinigameJugglerObject;
		JUGMinigameJugglerObject goldStick = Instantiate(availableGoldBallPrefabs[Random.Range(0, availableGoldBallPrefabs.Count)]) as JUGMinigameJugglerObject;
		JUGMinigameJugglerObject ball = Instantiate(availableBallPrefabs[Random.Range(0, availableBallPrefabs.Count)]) as JUGMinigameJugglerObject;
		JUGMinigameJugglerObject clubs = Instantiate(availableClubsPrefabs[Random.Range(0, availableClubsPrefabs.Count)]) as JUGMinigameJugglerObject;
		JUGMinigameJugglerObject goldBall = Instantiate(availableGoldBallPrefabs[Random.Range(0, availableGoldBallPrefabs.Count)]) as JUGMinigameJugglerObject;
		// They stay inactive until the game activates them.
		fireStick.gameObject.SetActive(false);
		goldStick.gameObject.SetActive(false);
		ball.gameObject.SetActive(false);
		clubs.gameObject.SetActive(false);
		goldBall.gameObject.SetActive(false);
		jugglerObjects = new JUGMinigameJugglerObject[] {
			fireStick,
			goldStick,
			ball,
			clubs,
			goldBall
		};
	}
	
	public JUGMinigameJugglerObject GetObjectForIndex(int index) {
		// Valid only after CreateObjectsForNewGame, with index from 0 to 4.
		return jugglerObjects[index];
	}
	
	private List<JUGMinigameJugglerObject> GetAvailablePrefabs(PrefabItemPair[] prefabs) {
		List<JUGMinigameJugglerObject> toReturn = new List<JUGMinigameJugglerObject>();
		foreach(PrefabItemPair pair in prefabs) {
			if(pair.itemId == string.Empty || StoreInventory.GetItemBalance(pair.itemId) > 0) {
				toReturn.Add(pair.prefab);
			}
		}
		return toReturn;
	}
}
