using UnityEngine;

/// <summary>
/// Runs in edit mode too, so the ambient colour is overwritten in the editor on every update.
/// </summary>
[ExecuteInEditMode()]
public class AmbientLightAdjuster : MonoBehaviour 
{	
	public Color ambientLightColor = Color.red;
	// Update is called once per frame
	void Update () 
	{
		RenderSettings.ambientLight = ambientLightColor;
	}
}
