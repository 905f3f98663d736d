// Stand-in for PoolManager: named SpawnPools that reuse despawned copies of a prefab, with a limit
// of spawned copies per prefab (0 = none).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class PoolManager {
	public static Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
}

public class SpawnPool : MonoBehaviour {
	public string poolName;
	public int limit;
	Dictionary<Transform, List<Transform>> copies = new Dictionary<Transform, List<Transform>>();
	HashSet<Transform> spawned = new HashSet<Transform>();

	void Awake () {
		PoolManager.Pools[poolName] = this;
	}

	List<Transform> Copies (Transform prefab) {
		if (!copies.TryGetValue(prefab, out var list))
			copies[prefab] = list = new List<Transform>();
		return list;
	}

	public bool canSpawn (Transform prefab) { return limit == 0 || Copies(prefab).Count(spawned.Contains) < limit; }

	public Transform Spawn (Transform prefab) { return Spawn(prefab, prefab.position, prefab.rotation); }

	/// <summary>Null past the limit.</summary>
	public Transform Spawn (Transform prefab, Vector3 position, Quaternion rotation) {
		Transform t = Copies(prefab).Find(c => !spawned.Contains(c));
		if (t == null) {
			if (!canSpawn(prefab))
				return null;
			t = Object.Instantiate(prefab.gameObject).transform;
			Copies(prefab).Add(t);
		}
		t.parent = transform;
		t.position = position;
		t.rotation = rotation;
		t.gameObject.SetActive(true);
		spawned.Add(t);
		return t;
	}

	public void Despawn (Transform t) {
		spawned.Remove(t);
		t.gameObject.SetActive(false);
	}

	public bool IsSpawned (Transform t) { return spawned.Contains(t); }
}
