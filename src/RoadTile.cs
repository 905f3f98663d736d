/*
 * Marks a road tile's start and end points, and RoadManager places the next tile at endLocator.
 */
using UnityEngine;

public class RoadTile : MonoBehaviour {

	public Transform startLocator;
	public Transform endLocator;

	void Start () {
		
	}
	
	void Update () {
		
	}
}
