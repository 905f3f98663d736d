/*
 * Times the rider's flight after a crash and plays hurt sounds when this object touches the road.
 */
using UnityEngine;

public class BikerHeadHit : MonoBehaviour {

	public static bool isFlying;
	float timer;

	public UILabel flyLabel;
	public AudioClip[] ouchs;

	int hits = 0;

	void OnTriggerEnter (Collider other) {
		// Sounds cycle through ouchs for the first four road hits only. After that, hits is 4 and
		// every trigger returns here.
		if (hits>3)
			return;
		
		// The first road touch reports the flight time in milliseconds to the FlyOut leaderboard
		// and stops the timer.
		if (other.gameObject.name == "road") {
			if (hits == 0)
			{
				var delta = (long)((Time.timeSinceLevelLoad - CarController.flyTimerTimeStamp)*1000);
				Social.ReportScore((long)(timer*1000),AchievementsManager.LeaderBoards.FlyOut,b=>{});

				isFlying = false;
			}

			AudioSource.PlayClipAtPoint (ouchs [hits%ouchs.Length], Vector3.zero);
			hits++;
		}
	}

	void Update () {
		if (isFlying) {
			timer+=Time.deltaTime;
			flyLabel.text = timer.ToString("{00.00}");
		}
	}
}
