/*
 * Gives its rigidbody a one-off push when Force is called. Each physics step after that, it can
 * spin the body, and for objects tied to the shared speed it keeps velocity at direction times
 * that speed. Once the shared speed is below 0.1 after a push, the body is frozen.
 */
using UnityEngine;

public class PhysImpuls : MonoBehaviour 
{
	public UnityEngine.ForceMode mode = ForceMode.VelocityChange;
	public Vector3 direction;

	public bool useCommonSpeed;

	public float power;

	public bool spin;
	public Vector3 axis;
	public float spin_power;

	bool started = false;



	void Start () 
	{
	
	}

	public void Force ()
	{
		started = true;
		if (useCommonSpeed)
		{
			power = PlayerCarManager.Instance().commonSpeed;
		}
		
		rigidbody.AddForce(direction * power, mode);
	}

	public void Force (Vector3 _direction, float _power)
	{
		started = true;

		// Only x is taken from the given direction, and it is mirrored. Power is clamped to
		// 10..50, so 70 becomes 50 and 3 becomes 10.
		direction.x = -_direction.x;
		power = _power;
		if (power > 50)
			power = 50;
		if (power < 10)
			power = 10;

		
		rigidbody.AddForce(direction * power, mode);
	}

	void FixedUpdate ()
	{
		if (started && spin)
		{
			rigidbody.AddRelativeTorque(axis * spin_power, ForceMode.Impulse);
		}

		if (started && useCommonSpeed && PlayerCarManager.Instance().commonSpeed > 0.1)
		{
			rigidbody.velocity = direction * PlayerCarManager.Instance().commonSpeed;
		}
		else if (started && PlayerCarManager.Instance().commonSpeed < 0.1f)
		{
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		}
	}
}
