/*
 * Holds the shared world speed that road, traffic and physics read through Instance, plus the
 * run's coin count. During gameplay, while the car's controller is enabled, it steps through
 * speedUps by elapsed time, tweening commonSpeed to each new base speed, and it times wheelies.
 * enableNitro tweens speed to 50 above the base and puts the car into nitro. disableNitro reports
 * the wheelie time, tweens back to the base and ends nitro.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerCarManager : MonoBehaviour 
{
	public bool gamePlay;

	private static PlayerCarManager instance;

	private int currentSpeedUp = 0;

	[System.Serializable]
	public class SpeedUp {
		public float speed = 0f;
		public float time = 0f;
	}

	public List<SpeedUp> speedUps;

	public float commonSpeed = 1;

	public float bikeSpeed = 0;

	/// <summary>
	/// The count starts at 1, and CarController subtracts that one when it saves and reports the
	/// run.
	/// </summary>
	int coins = 1;
	public int meters = 1;

	float timer =0;
	
	[HideInInspector]
	public Holoville.HOTween.Tweener speedTweener;

	public int Coins {
		get{ return coins; } set{ coinsLabel.text = "" + coins; coins = value;}
	}

	public static PlayerCarManager Instance () {
		return instance;
	}

	void Awake () {
		// Besides setting Instance for other scripts, Awake keeps the screen from sleeping and
		// asks for up to 300 frames per second.
		Application.targetFrameRate = 300;
		instance = this;
		Screen.sleepTimeout = -1;
	}
	
	void Start ()
	{
		bikeSpeed = commonSpeed;
		menuCommonCoins.text = "" + PlayerPrefs.GetInt("commonCoins",0) + " ";
	}

	[ContextMenu("spawn car")]
	public void setup () {
	}

	public void SetupCar (int num)
	{
	}

	public void enableNitro ()
	{
		turbo = true;
		wheelyLabel.gameObject.SetActive(true);

		// Killing the stored tween keeps it from still driving commonSpeed alongside the new one.
		if (speedTweener!=null)
		{
			speedTweener.Kill ();
			speedTweener = null;
		}
		
		speedTweener = Holoville.HOTween.HOTween.To(this, 1.5f, 
		                                     new Holoville.HOTween.TweenParms()
		                                     .Prop("commonSpeed",bikeSpeed + 50)             
		                                     .Ease(Holoville.HOTween.EaseType.EaseOutSine)   );

		// The car is looked up in the scene only when no reference is set.
		if (car == null)
		{
			car = GameObject.FindObjectOfType(typeof(CarController)) as CarController;
		}
		car.turnNitro(true);
		SFXManager.instance.Nitro(true);
	}

	public void disableNitro ()
	{
		turbo = false;
		// The wheelie time goes to the Wheely leaderboard in milliseconds, so 3.25 seconds reports
		// 3250.
		Social.ReportScore((long)(nitroTimer * 1000),AchievementsManager.LeaderBoards.Wheely,b=>{});
		wheelyLabel.gameObject.SetActive(false);
		nitroTimer = 0;
		if (speedTweener!=null)
		{
			speedTweener.Kill ();
			speedTweener = null;
		}
		
		speedTweener = Holoville.HOTween.HOTween.To(this, 1f, 
		                                            new Holoville.HOTween.TweenParms()
		                                            .Prop("commonSpeed",bikeSpeed )             
		                                            .Ease(Holoville.HOTween.EaseType.EaseOutSine)   );

		car.turnNitro(false);
		SFXManager.instance.Nitro(false);
	}

	private void SpeedingUp (float newSpeed)
	{
		bikeSpeed = newSpeed;
		label.text = "speeding up!";
		Holoville.HOTween.HOTween.To(this, 2.0f, 
		                                new Holoville.HOTween.TweenParms()
		                                .Prop("commonSpeed",newSpeed)             
		                                .Ease(Holoville.HOTween.EaseType.EaseOutSine)
		                                .OnComplete(OnSpeedupComplete)   );
	}

	void OnSpeedupComplete ()
	{
		label.text = "";		
	}
	
	float nitroTimer;
	bool turbo;

	void Update () 
	{
		if (!gamePlay)
			return;

		if (!CarController.Instance.enabled)
			return;

		timer +=Time.deltaTime;

		// At most one step fires per frame, and only the current index is checked. For example,
		// steps at 10 and 20 seconds fire on the first frames past those times.
		if (currentSpeedUp < speedUps.Count && timer > speedUps[currentSpeedUp].time)
		{
			SpeedingUp(speedUps[currentSpeedUp].speed);
			currentSpeedUp ++;
		}

		if (turbo) {
			nitroTimer+=Time.deltaTime;

			wheelyLabel.text = nitroTimer.ToString("{00.00}");
		}
	}

	public UILabel coinsLabel;
	public UILabel label;

	public CarController car;

	public UILabel wheelyLabel;

	public UILabel menuCommonCoins;
}
