using UnityEngine;

public class SpawnPoint : MonoBehaviour {

	public enum allowedTurns {
		RIGHT,
		LEFT,
		BOTH
	};
	/// <summary>
	/// TrafficGenerator sets a spawned car's speed to minSpeed.
	/// </summary>
	public float minSpeed = 70F;
	public float maxSpeed = 140F;
	public allowedTurns turns = allowedTurns.BOTH;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
