using UnityEngine;

public class coordsMove : MonoBehaviour {

	private float a;
	public float speed = -2;
	public bool YBased = true;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		a += Time.deltaTime*speed;
		// The reset only fires once a reaches 10, which needs a positive speed. With a negative
		// speed, a keeps falling.
		if(a >= 10) a = 0F;
		if(YBased) {
			renderer.material.mainTextureOffset = new Vector2(renderer.material.mainTextureOffset.x ,a);
		} else {
			renderer.material.mainTextureOffset = new Vector2(a ,renderer.material.mainTextureOffset.y);
		}
	}
}
