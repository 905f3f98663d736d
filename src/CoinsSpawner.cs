/*
 * Spawns a pooled coin at each point and parents it there, recording it so deInit can return the
 * coins still spawned to the pool and empty the list.
 */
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
			var coin = PoolManager.Pools["TrafficPool"].Spawn(coinPrefab, point.position, point.rotation);
			coin.transform.parent = point.transform;
			spawned.Add(coin);
		}
	}

	[ContextMenu("de init")]
	public void deInit ()
	{
		foreach (var coin in spawned) 
		{
			if (PoolManager.Pools["TrafficPool"].IsSpawned(coin))
			{
				// Each coin is moved up to its point's grandparent before despawning, so it no
				// longer hangs under the point.
				coin.transform.parent = coin.transform.parent.parent.parent;
				PoolManager.Pools["TrafficPool"].Despawn(coin);
			}
		}
		
		spawned.Clear();
	}
	
}
