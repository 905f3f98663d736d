/*
 * Pushes the rigidbody with relative forces from W, A, S and D, scaled by strength and frame time.
 * Input is ignored while the cutscene sequence is playing.
 */
using UnityEngine;

public class BasicCharacterControls : MonoBehaviour 
{
	public USSequencer cutscene;
	public float strength = 10.0f;
	// Update is called once per frame
	void Update () 
	{
		if(cutscene && cutscene.IsPlaying)
			return;

		float amount = strength * Time.deltaTime;
		if(Input.GetKey(KeyCode.W))
		{
			rigidbody.AddRelativeForce(-amount,0,0);
		}

		if(Input.GetKey(KeyCode.S))
		{
			rigidbody.AddRelativeForce(amount,0,0);
		}

		if(Input.GetKey(KeyCode.A))
		{
			rigidbody.AddRelativeForce(0,0,-amount);
		}
		
		if(Input.GetKey(KeyCode.D))
		{
			rigidbody.AddRelativeForce(0,0,amount);
		}
	}
}
