/*
 * Draws a full-screen texture whose alpha slides toward 0 or 1 to fade scenes in or out. It starts
 * opaque and fades in on each level load.
 */
using UnityEngine;

public class SceneFade : MonoBehaviour {

	public Texture2D fadeTexture;
	public float fadeSpeed = 0.8f;
	private float _alpha = 1.0f;
	private int drawDepth = -1000;
	private int fadeDir = -1;

	void OnGUI(){

		//fade in out
		if (Event.current.type == EventType.Repaint) {
			// Changed only on Repaint because OnGUI runs several times per frame; at speed 0.8 a
			// full fade takes 1.25 seconds.
			_alpha += fadeDir * fadeSpeed * Time.deltaTime;
			_alpha = Mathf.Clamp01(_alpha);
		}
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, _alpha);
		GUI.depth = drawDepth;
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), fadeTexture);
	}

	public float BeginFade (int direction){
		fadeDir = direction;
		return (fadeSpeed);
	}

	void OnLevelWasLoaded (){
		BeginFade(-1);
	}

}
