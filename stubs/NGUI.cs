// Stand-in for NGUI's widgets: labels, buttons and panels keep their state; the console player shows
// them and sends them the clicks and presses.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;
}

public class UIButton : MonoBehaviour {}

public class UIPanel : MonoBehaviour {}
