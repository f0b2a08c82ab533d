/*
 * When the death prefab spawns, this copies each child transform's world pose and scale onto the
 * prefab's transform of the same name.
 */
using UnityEngine;
using System.Linq;

public class CKKillableRagdollDeathPrefab : KillableListener {
	
	public override void DeathPrefabSpawned(Transform deathPrefab)
	{	
		Transform[] srcTransform = GetComponentsInChildren<Transform>();
		Transform[] destTransform = deathPrefab.GetComponentsInChildren<Transform>();
		for (int i = 0; i < srcTransform.Length; i++) 
		{
			Transform srcT = srcTransform[i];
			// Matching is by name alone, so with duplicate names the first match in hierarchy
			// order wins, and source transforms with no match are skipped.
			Transform destT = destTransform.Where(t => t.name == srcT.name).FirstOrDefault();
			
			if(destT != null)
				CopyTransformValues(srcT, destT);
		}
	}
	
	private void CopyTransformValues(Transform src, Transform dest)
	{
		dest.position = src.position;
		dest.rotation = src.rotation;
		dest.localScale = src.localScale;

	}
}
