// Stand-in for the grayscale image effect, a renderer's effect that is not rebuilt: it keeps its
// Power, which the player's screen shows.
public class GrayscaleEffect : UnityEngine.MonoBehaviour {
	public float Power;
}
