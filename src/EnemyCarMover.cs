/*
 * Moves a pooled traffic car along z by its own speed minus the shared player speed, so slower
 * cars drift back toward and past the camera. A turning car blinks a flare once it is within a
 * random lead ahead of its random turn point. It then tweens one lane sideways with a
 * there-and-back rotation, and OnTurnComplete ends the turn. Cars behind z -50 go back to the
 * traffic pool, and coin cars first return their coins. init resets the turn state and kills old
 * tweens so a car can start a turn afresh.
 */
using UnityEngine;

public class EnemyCarMover : MonoBehaviour 
{
	[HideInInspector]
	public EnemyCarMover nextCar;

	public float minPosition = -100f;
	public float spawnPostion = 200f;

	public float speed = 50f;

	public float size = 20f;

	float distance=0;

	float initialHigh;

	[HideInInspector]
	public Holoville.HOTween.Tweener speedTweener;
	[HideInInspector]
	public Holoville.HOTween.Tweener turnTweener;
	public Holoville.HOTween.Tweener turnTweenerRot;

	Vector3 lastPos;

	public enum trafficCarType{ REGULAR, LEFT_TURN, RIGHT_TURN, COIN	};
	public trafficCarType type = trafficCarType.REGULAR;

	public Transform[] flares;
	public float turnTime = 2.5f;

	float turnDistance = 50f;
	float initTurnDistance = 30f;

	float turnAlarmPreDistance = 20f;
	float initAlarmPreDistance = 20f;

	public float distanceToNextCar;

	public float distanceToBrake;

	[HideInInspector]
	public float turnX = 0;

	bool turnLighting = false;
	bool blinking = false;

	bool turning = false;
	bool turned = false;

	float blinktimer = 0;
	
	void Start () 
	{
		initialHigh = transform.position.y;
		init();
	}

	public void init () {
		turnLighting = false;
		turning = false;
		turned = false;
		// Integer bounds pick a whole turn point from 0 to 99. The float bound on the next line
		// picks a warning lead anywhere from 0 to 20.
		turnDistance = Random.Range(0,100);
		turnAlarmPreDistance = Random.Range(0,initAlarmPreDistance);
		blinking = false;

		// Index 0 is the left-turn blinker and index 1 the right-turn blinker, as Update toggles
		// them.
		if (flares!=null && flares.Length>1)
		{
			flares[0].renderer.enabled = false;
			flares[1].renderer.enabled = false;
		}

		if (turnTweenerRot != null)
		{
			turnTweenerRot.Kill ();
			turnTweenerRot = null;
		}

		if (turnTweener != null)
		{
			turnTweener.Kill ();
			turnTweener = null;
		}
	}

	/// <summary>
	/// Runs when the sideways tween finishes. Setting turned keeps FixedUpdate from starting a
	/// second turn.
	/// </summary>
	public void OnTurnComplete () {
		turned = true;
		turning = false;
		blinking = false;
		flares[0].renderer.enabled = false;
		flares[1].renderer.enabled = false;
	}


	
	void Update () {
		if (blinking) {
			blinktimer+=Time.deltaTime;
			// The blinker on the turn side toggles every 0.2 seconds, giving a full on-off cycle
			// every 0.4 seconds.
			if (blinktimer > 0.2f)
			{
				blinktimer = 0f;
				if (flares!=null && flares.Length>1)
				{
					if (type == trafficCarType.LEFT_TURN)
						flares[0].renderer.enabled = !flares[0].renderer.enabled;
					else 
						flares[1].renderer.enabled = !flares[1].renderer.enabled;
				}
			}

		}
	}

	void FixedUpdate () 
	{
		// A car at speed 50 with the player at 80 moves -30 units per second, backward relative to
		// the road.
		float step = (speed - PlayerCarManager.Instance().commonSpeed) * Time.deltaTime;
		distance +=  step;

		transform.position += Vector3.forward * step;

		if (type == trafficCarType.LEFT_TURN || type == trafficCarType.RIGHT_TURN)
		{
			// Blinking starts below turn point plus lead, so a turn point of 40 with a lead of 15
			// starts it below z 55. turnLighting lets this happen once.
			if (transform.position.z < (turnDistance + turnAlarmPreDistance) && !turning && !turned && !turnLighting)
			{
				blinking = true;
				turnLighting = true;
			}
		}

		if (type == trafficCarType.LEFT_TURN || type == trafficCarType.RIGHT_TURN)
		{
			// At the turn point, the car shifts 6.1 units along its own right or left over
			// turnTime. A yaw tween toward 10 or -10 plays out and back in two yoyo halves of
			// turnTime/2.
			if (transform.position.z < turnDistance && !turning && !turned)
			{
				turning = true;
				turnX = transform.position.x;

				Vector3 movePos; Vector3 rotate;
				if (type == trafficCarType.RIGHT_TURN)
				{
					movePos = transform.position + transform.right * 6.1f;
					rotate = new Vector3(0,10,0);
				}
				else 
				{
					movePos = transform.position - transform.right * 6.1f;
					rotate = new Vector3(0,-10,0);
				}
				
				turnTweener = Holoville.HOTween.HOTween.To(this, turnTime, 
				                                         new Holoville.HOTween.TweenParms()
				                                         .Prop("turnX",movePos.x)
				                                         .Ease(Holoville.HOTween.EaseType.EaseInOutSine)
				                                         .OnComplete(OnTurnComplete)       );

				turnTweenerRot = Holoville.HOTween.HOTween.To(transform, turnTime /2, 
				                                         new Holoville.HOTween.TweenParms()
				                                         .Prop("rotation",rotate)                                             
				                                         .Ease(Holoville.HOTween.EaseType.EaseInOutSine)
				                                         .Loops(2,Holoville.HOTween.LoopType.Yoyo)	);
			}

		}

		// The tween drives the turnX field, not the transform, so while turning the x position is
		// copied from it each step.
		if (turning)
		{
			Vector3 temp = transform.position; 
			temp.x = turnX;
			transform.position = temp;
		}

		if (transform.position.z < -50)
		{
			if (type == trafficCarType.COIN)
			{
				GetComponent<CoinsSpawner>().deInit();
			}

			PoolManager.Pools["TrafficPool"].Despawn(transform);
		}
	}
}
