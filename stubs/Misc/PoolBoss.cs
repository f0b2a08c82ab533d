// Stand-in for the PoolBoss pooling library (replacement: despawning deactivates the object and tells it).
using UnityEngine;

public static class PoolBoss
{
	// OnDespawned goes first, so an OnDisable that despawns sees it already done.
	public static void Despawn(Transform t)
	{
		t.SendMessage("OnDespawned");
		t.gameObject.SetActive(false);
	}
}
