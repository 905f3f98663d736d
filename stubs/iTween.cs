// Stand-in for iTween: Hash, and ShakePosition, which shakes its target around its start, fading
// over the time, then puts it back and removes itself.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public bool isRunning = true;
	Vector3 origin, amount;
	float time, elapsed;
	bool ignoreTimeScale;

	public static Hashtable Hash (params object[] args) {
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ShakePosition (GameObject target, Hashtable args) {
		var shake = target.AddComponent<iTween>();
		shake.origin = target.transform.position;
		shake.amount = new Vector3(Get(args, "x"), Get(args, "y"), Get(args, "z"));
		// A missing time key gives 0 here, so the shake ends on its first Update; iTween itself
		// falls back to one second.
		shake.time = Get(args, "time");
		shake.ignoreTimeScale = args["ignoretimescale"] is true;
	}

	static float Get (Hashtable args, string key) { return args[key] == null ? 0 : System.Convert.ToSingle(args[key]); }

	void Update () {
		if (!isRunning)
			return;
		elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (elapsed >= time) {
			transform.position = origin;
			Destroy(this);
			return;
		}
		var offset = new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z));
		transform.position = origin + offset * (1 - elapsed / time);
	}
}
