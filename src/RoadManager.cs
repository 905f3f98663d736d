/*
 * Keeps a chain of pooled road tiles moving along direction at the shared speed during gameplay,
 * starting with two copies of the first prefab placed end to end. When a tile's end passes z -20,
 * it is despawned and a random prefab is spawned at the last tile's end locator, so the road stays
 * continuous.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadManager : MonoBehaviour {

	public List<GameObject> prefabs;


	List<GameObject> roadTiles;

	public Vector3 direction;
	public float distance;
	
	void Start () 
	{
		roadTiles = new List<GameObject>(10);
		roadTiles.Add(PoolManager.Pools["RoadTiles"].Spawn(prefabs[0].transform, transform.position, transform.rotation).gameObject);
		roadTiles.Add(PoolManager.Pools["RoadTiles"].Spawn(prefabs[0].transform, roadTiles[0].GetComponent<RoadTile>().endLocator.transform.position, roadTiles[0].GetComponent<RoadTile>().endLocator.transform.rotation).gameObject);
	}
	
	void Update () 
	{

		if (!PlayerCarManager.Instance().gamePlay)
			return;

		foreach (var item in roadTiles) {

			item.transform.Translate(direction * Time.deltaTime * PlayerCarManager.Instance().commonSpeed);

			RoadTile tile = item.GetComponent<RoadTile>();
			
			if (tile.endLocator.position.z < -20)
			{
				PoolManager.Pools["RoadTiles"].Despawn(item.transform);
				roadTiles.Remove(item);
				// The int Range upper bound is exclusive, so Count lets every prefab be picked.
				int rand = Random.Range(0, prefabs.Count);
				int last = roadTiles.Count - 1;
				roadTiles.Add(PoolManager.Pools["RoadTiles"].Spawn(prefabs[rand].transform, roadTiles[last].GetComponent<RoadTile>().endLocator.transform.position, roadTiles[last].GetComponent<RoadTile>().endLocator.transform.rotation).gameObject);
				// Returning right after changing the list ends the loop before its enumerator sees
				// the change, so at most one tile is swapped per frame.
				return;
			}
		}
	}
}
