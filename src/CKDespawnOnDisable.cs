/*
 * Despawns this object through PoolBoss when it is disabled, if OnSpawned ran more recently than
 * OnDespawned.
 */
using UnityEngine;

public class CKDespawnOnDisable : MonoBehaviour{
	protected bool spawned ;

	protected void OnSpawned(){
		spawned = true;
	}
	protected void OnDespawned(){
		spawned = false;
	}

	private void OnDisable(){
		if(spawned){
			PoolBoss.Despawn (transform);
		}
	}
}
