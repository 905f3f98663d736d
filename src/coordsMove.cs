using UnityEngine;

public class coordsMove : MonoBehaviour {

	private float offset;
	public float speed = -2;
	public bool YBased = true;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		offset += Time.deltaTime*speed;
		// The reset only fires once offset reaches 10, which needs a positive speed. With a
		// negative speed, offset keeps falling.
		if(offset >= 10) offset = 0F;
		if(YBased) {
			renderer.material.mainTextureOffset = new Vector2(renderer.material.mainTextureOffset.x ,offset);
		} else {
			renderer.material.mainTextureOffset = new Vector2(offset ,renderer.material.mainTextureOffset.y);
		}
	}
}
