/*
 * Despawns this object through PoolBoss `time` seconds after each enable, as long as the pool has
 * marked it spawned; disabling it first cancels the pending timer.
 */
using UnityEngine;
using System.Collections;

public class CKDespawnAfterTime : MonoBehaviour{
	public float time;

	
	protected bool spawned ;
	protected string poolName = string.Empty;
	
	private IEnumerator coroutine;


	private void OnEnable()
	{
		coroutine = DespawnAfterTimeCoroutine();
		StartCoroutine(coroutine);
	}
	private void OnDisable()
	{
		StopCoroutine(coroutine);
		coroutine = null;
	}

	protected void OnSpawned()
	{
		spawned = true;
	}
	
	protected void OnDespawned()
	{
		spawned = false;
	}
	
	private IEnumerator DespawnAfterTimeCoroutine()
	{
		yield return new WaitForSeconds(time);
		// This skips objects that were enabled without going through the pool.
		if(spawned){
			PoolBoss.Despawn (transform);
		}
	}
}
