using UnityEngine;
using System.Collections.Generic;

public class CoinsSpawner : MonoBehaviour {

	public Transform coinPrefab;
	public Transform[] points;

	public List<Transform> spawned;

	[ContextMenu("init")]
	public void Init () {
		if (spawned == null)
			spawned = new List<Transform>();

		foreach (var point in points) 
		{
			var trf = PoolManager.Pools["TrafficPool"].Spawn(coinPrefab, point.position, point.rotation);
			trf.transform.parent = point.transform;
			spawned.Add(trf);
		}
	}

	[ContextMenu("de init")]
	public void deInit ()
	{
		foreach (var point in spawned) 
		{
			if (PoolManager.Pools["TrafficPool"].IsSpawned(point))
			{
				// Coins are moved three levels up before despawning so they leave the traffic car
				// that is also being despawned.
				point.transform.parent = point.transform.parent.parent.parent;
				PoolManager.Pools["TrafficPool"].Despawn(point);
			}
		}
		
		spawned.Clear();
	}
	
}
