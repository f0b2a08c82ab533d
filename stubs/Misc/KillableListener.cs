// Stand-in for the killable listener base class (plain stand-in: the host calls DeathPrefabSpawned as a killable would).
using UnityEngine;

public class KillableListener : MonoBehaviour
{
	public virtual void DeathPrefabSpawned(Transform deathPrefab) { }
}
