/*
 * Runs the player car for one run. While gameplay is on, it counts distance from the shared speed,
 * switches nitro visuals and controls, and collects coins on trigger. The first other trigger ends
 * the run: it saves the coin total to PlayerPrefs, reports achievements and scores, shows the
 * game-over UI, and disables this component and the follow script. It then hands the car, the
 * rider ragdoll and the road over to physics impulses. Instance is set in Awake so other scripts
 * can reach the current car.
 */
using UnityEngine;

public class CarController : MonoBehaviour 
{
	public AccControll controllMuzzle;
	public GameObject nitroVFX;
	public GameObject coinVFX;
	public AudioClip coinSoundFX;
	public AudioClip crashSoundFX;

	public AccControll AcceleratorPointer;
	public Animation anim;
	public RagDollManager ragDoll;


	public PhysImpuls roadPhys;

	public UILabel gameOverLabel;
	public UILabel metersLabel;
	public UIButton restartButton;

	bool crashed = false;

	public float meters = 0;
	public static CarController Instance;

	public USSequencer gameOverSequence;
	public UILabel final_coinsLabel;
	public UILabel final_metersLabel;

	public static float flyTimerTimeStamp;
	public UILabel flyLabel;

	void Awake () 
	{
		Instance = this;
	}

	public void turnNitro(bool on)
	{
		if (nitroVFX != null) {
			nitroVFX.SetActive(on);
		}
		if (on) {
			nitroUsing = true;
			// Nitro raises the controllMuzzle steering speed to 8 and gives AcceleratorPointer
			// inertia. The off branch restores speed 2 and direct tilt.
			controllMuzzle.speed = 8f;

			// Rewinding to time 0 at speed 1 plays the wheelie forward.
			anim["wheeleOn"].time = 0;
			anim["wheeleOn"].speed = 1;
			anim.Play ("wheeleOn");

			PlayerCarManager.Instance().car.GetComponent<SmoothFollow>().bodyRotationMultiplier = 1f;
			PlayerCarManager.Instance().car.GetComponent<SmoothFollow>().yawRotationMultiplier = 0;
			AcceleratorPointer.Nitro(true);
			metersLabel.color = new Color(1f,0.3f,0.3f,1);

		}
		else {
			nitroUsing = false;
			nitroTimer = 0f;
			controllMuzzle.speed = 2f;

			// Starting at the clip's end with speed -1 plays the wheelie backward to its start
			// pose.
			anim["wheeleOn"].time = anim["wheeleOn"].length;
			anim["wheeleOn"].speed = -1;
			anim.Play ("wheeleOn");

			PlayerCarManager.Instance().car.GetComponent<SmoothFollow>().bodyRotationMultiplier = 2;
			PlayerCarManager.Instance().car.GetComponent<SmoothFollow>().yawRotationMultiplier = 2f;
			AcceleratorPointer.Nitro(false);
			metersLabel.color = new Color(1f,1f,1f,1);
		}
	}

	float nitroTimer;
	bool nitroUsing;

	void Update () 
	{
		if (!PlayerCarManager.Instance().gamePlay)
			return;
		
		if (crashed)
			return;

		if (nitroUsing) {
			nitroTimer+=Time.deltaTime;
			// Once 15 seconds of continuous nitro pass, NitroMan is reported every frame until
			// nitro turns off and resets the timer.
			if (nitroTimer>=15)
			{
				Social.ReportProgress(AchievementsManager.Achieves.NitroMan,100,b=>{});
			}
		}
		
		// Distance grows by a tenth of the shared speed per second, so speed 50 for 2 seconds adds
		// 10 meters.
		meters += Time.deltaTime * PlayerCarManager.Instance().commonSpeed / 10.0f;
		metersLabel.text = "" + (int)meters;
	}


	void OnTriggerEnter (Collider other) 
	{
		// The coin is counted, returned to the traffic pool, and answered with a pooled particle
		// effect and a sound. Returning keeps a coin from counting as a crash.
		if (other.gameObject.layer == LayerMask.NameToLayer ("Coin")){ //Coin layer
			PlayerCarManager.Instance().Coins ++;
			
			PoolManager.Pools ["TrafficPool"].Despawn (other.transform);

			var vfx = PoolManager.Pools ["VfxPool"].Spawn (coinVFX.transform);
			vfx.position = other.transform.position;
			vfx.particleSystem.Play ();

			AudioSource.PlayClipAtPoint(coinSoundFX, Vector3.zero);
			
			return;
		}

		// The crash, the saved coins and the game-over work below happen only once per run.
		if (crashed) return;

		AudioSource.PlayClipAtPoint(crashSoundFX, Vector3.zero);

		int coins = PlayerPrefs.GetInt ("commonCoins", 0);
		// The run's count starts at 1 in PlayerCarManager, so one is subtracted before it joins
		// the saved total. For example, 4 collected coins make Coins 5 and add 4.
		coins +=PlayerCarManager.Instance().Coins-1;

		if (coins >= 150) {
			Social.ReportProgress(AchievementsManager.Achieves.coinsBaron,100,b=>{});
		}
		
		PlayerPrefs.SetInt ("commonCoins", coins);

		Social.ReportProgress(AchievementsManager.Achieves.FirstCrash,100,b=>{});

		if (other.gameObject.name.Contains("Truck")) {
			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(AchievementsManager.Achieves.incTruckMeet, 1, b=>{});
		}

		// The crash time is kept as the flight start, and BikerHeadHit starts its flight timer
		// from the isFlying flag set below.
		flyTimerTimeStamp = Time.timeSinceLevelLoad;
		flyLabel.gameObject.SetActive(true);
		
		BikerHeadHit.isFlying = true;

		final_coinsLabel.text = "coins: "+ (PlayerCarManager.Instance().Coins-1);
		final_metersLabel.text = "distance: "+ (int)meters;

		Social.ReportScore(PlayerCarManager.Instance().Coins-1,AchievementsManager.LeaderBoards.CoinsProPlay,b=>{});
		Social.ReportScore((long)meters,AchievementsManager.LeaderBoards.Distance,b=>{});

		SFXManager.instance.Crash ();
		
		// Disabling this component stops its Update. It also stops PlayerCarManager from advancing
		// speed-ups and the wheelie timer, because that component checks this flag.
		enabled = false;
		
		gameOverSequence.Play ();

		crashed = true;

		gameOverLabel.gameObject.SetActive(true);
		restartButton.gameObject.SetActive(true);

		final_coinsLabel.gameObject.SetActive(true);
		final_metersLabel.gameObject.SetActive(true);
		
		//disable our control
		GetComponent<SmoothFollow>().enabled = false;

		//enable physics
		rigidbody.isKinematic = false;
		GetComponent<PhysImpuls>().Force();

		//enable character ragdoll
		ragDoll.transform.parent = null;
		ragDoll.activateRB(true);
		// A traffic car pushes the ragdoll along the offset between the two cars, with power from
		// the speed difference, which PhysImpuls clamps to 10..50. Other obstacles use the
		// ragdoll's preset impulse.
		if (other.gameObject.GetComponent<EnemyCarMover>() != null)
		{
			ragDoll.rootBone.GetComponent<PhysImpuls>().Force(other.transform.position - transform.position, PlayerCarManager.Instance().commonSpeed - other.gameObject.GetComponent<EnemyCarMover>().speed);
		}
		else
			ragDoll.rootBone.GetComponent<PhysImpuls>().Force();

		//road should flyaway
		roadPhys.rigidbody.isKinematic = false;
		roadPhys.Force();

		// The shake follows scaled time, so the pause slow-down slows it too.
		iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("x",1f, "y", 1f, "time", 1f,"ignoretimescale",false ) );
	}



}
