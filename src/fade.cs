using UnityEngine;

/// <summary>
/// Fades the screen to black and back. BeginFade sets the direction, Update moves the alpha and
/// OnGUI draws the full-screen texture at that alpha.
/// </summary>
public class fade : MonoBehaviour {

	public Texture2D fadeOutTexture; // a blank texture, tinted black
	public float fadeSpeed = 2f;     // alpha per second, so a whole fade takes 0.5 s
	public float alpha = 0;
	int fadeDir = -1;

	void Update () {
		alpha = Mathf.Clamp01 (alpha + fadeDir * fadeSpeed * Time.deltaTime);
	}

	void OnGUI () {
		GUI.color = new Color (0, 0, 0, alpha);
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), fadeOutTexture);
	}

	/// <summary>
	/// 1 fades to black, -1 back. Returns how long the fade takes in seconds, under the one second
	/// that playUI's Timer leaves before its next tick.
	/// </summary>
	public float BeginFade (int direction) {
		fadeDir = direction;
		return 1 / fadeSpeed;
	}
}
