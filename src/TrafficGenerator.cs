/*
 * Spawns traffic cars and occasional coin groups from the shared TrafficPool while gameplay runs.
 * Update waits until the last spawned car is far enough from the generator. iteratePool then picks
 * a spawn point and a prefab the pool can spawn, and Generate places the car at that point, sets
 * its speed and turn type, and records it as lastCar for the next distance check.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrafficGenerator : MonoBehaviour {
	
	public bool isActive;
	public List<SpawnPoint> spawnPoints;
	public Transform trafficHolder;
	public List<GameObject> _prefabs;
	public float distance = 500F;
	public float trafficDensity = 1F;
	private float timer;
	private int iteration;
	private float lastCarSpawnTimeStamp;
	private EnemyCarMover[] lastSpawnedCarsByTrack;

	public List<GameObject> coinsPrefabs;
	// Use this for initialization
	void Start () {
		lastSpawnedCarsByTrack  = new EnemyCarMover[spawnPoints.Count];
	}
	private Transform lastCar;
	// Update is called once per frame
	void Update () {
		if(!isActive){
			return;
		}

		if(CarController.Instance == null) {
			return;
		}
		if(!CarController.Instance.enabled) {
			return;
		}

		if(!PlayerCarManager.Instance().gamePlay) {
			return;
		}

		timer += Time.deltaTime;
		// The gap of 100 - trafficDensity is clamped between the last car's size and 100, times
		// 100, and compared with the squared distance. With density 1 and size 10, the gap is 99
		// and the threshold is 9900, so the next car spawns once the last one is about 99.5 units
		// away.
		float gap = 100F-trafficDensity;
		if((lastCar == null || (lastCar.position-transform.position).sqrMagnitude > (Mathf.Clamp(gap,lastCar.GetComponent<EnemyCarMover>().size,100F)*100F))){
			lastCarSpawnTimeStamp = Time.timeSinceLevelLoad;
			iteratePool();
			iteration = 0;
			timer = 0;
		}
	}

	[ContextMenu ("spawn!")]
	public void generate_test(){
		Generate(0,_prefabs[0]);
	}

	/// <summary>
	/// Takes a random prefab, or with index walks _prefabs in order from index, until the pool can
	/// spawn one. iteration caps this at _prefabs.Count + 1 attempts, and Update resets it
	/// afterwards.
	/// </summary>
	void iteratePool(int point = -1,GameObject prefab = null,int index = -1){
		if(point < 0){
			point = Random.Range(0,spawnPoints.Count);
		}
		GameObject g;
		if(index == -1){
			int rand = Random.Range(0,_prefabs.Count);
			g = _prefabs[rand];
			index = rand;
	}	else{
			// index % Count wraps the walk back to the first prefab.
			g = _prefabs[index%_prefabs.Count];
		}
		if(iteration > _prefabs.Count){
			return;
		}
		if(!PoolManager.Pools["TrafficPool"].canSpawn(g.transform)){
			iteration++;
			iteratePool(point,null,index+1);
		}	else{
			iteration = 0;
			// Integer Random.Range(1,10) returns 1 to 9, so only 9 spawns coins, about one time in
			// nine.
			if(Random.Range(1,10) > 8){
				GenerateCoins();
			}
			else Generate(point,g);
		}
	}

	void GenerateCoins() {
		Transform ins = PoolManager.Pools["TrafficPool"].Spawn(coinsPrefabs[Random.Range(0, coinsPrefabs.Count)].transform,transform.position,transform.rotation);
		
		if(!ins)
			return;

		EnemyCarMover em = ins.gameObject.GetComponent<EnemyCarMover>();
		if(!em)
			return;

		em.GetComponent<CoinsSpawner>().Init();
		em.speed = 0F;
	}

	void Generate(int iPoint, GameObject prefab){
		SpawnPoint p = spawnPoints[iPoint];
		Transform ins = PoolManager.Pools["TrafficPool"].Spawn(prefab.transform,p.transform.position,p.transform.rotation);
		
		if(!ins)
			return;

		EnemyCarMover em = ins.gameObject.GetComponent<EnemyCarMover>();
		if(!em)
			return;

		em.speed = p.minSpeed;

		EnemyCarMover.trafficCarType type = EnemyCarMover.trafficCarType.REGULAR;
		// Values 6 to 9 make a turning car, four in nine. At a BOTH point, a second roll of 5 to 9
		// picks a left turn, five in nine of those.
		if(Random.Range(1,10) > 5){
			if(p.turns == SpawnPoint.allowedTurns.BOTH){
				if(Random.Range(1,10) >= 5){
					type = EnemyCarMover.trafficCarType.LEFT_TURN;
				}	else{
					type = EnemyCarMover.trafficCarType.RIGHT_TURN;
				}
			}	else if(p.turns == SpawnPoint.allowedTurns.RIGHT){
				type = EnemyCarMover.trafficCarType.RIGHT_TURN;
			}	else{
				type = EnemyCarMover.trafficCarType.LEFT_TURN;
			}
		}
		em.type = type;
		em.minPosition = -distance;
		ins.parent = trafficHolder;
		em.init();
		lastCar = em.transform;
	}
}
