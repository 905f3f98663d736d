using UnityEngine;

public class SelfDespawnDelay : MonoBehaviour {

	public string poolName;
	private float timer;
	public float lifeTime = .5f;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if(this.gameObject.activeSelf) {
			timer += Time.deltaTime;
			// timer resets before despawn, so a reused pooled instance starts its lifetime from
			// zero.
			if(timer > lifeTime) {
				timer = 0;
				PoolManager.Pools[poolName].Despawn(this.transform);
			}
		}
	}
}
