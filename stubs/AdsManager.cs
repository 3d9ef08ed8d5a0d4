// Stand-in for the ad service's manager: it shows no ads, only keeps which native ad would be shown
// and logs each call. The scene holds one; Awake makes it the Instance.
using UnityEngine;

public class AdsManager : MonoBehaviour {

	public static AdsManager Instance;

	/// <summary>"large", "small", or "" when no native ad is shown.</summary>
	public string shown = "";

	void Awake () {
		Instance = this;
	}

	public void nativeadd () {
		Show ("large");
	}

	public void nativesmall () {
		Show ("small");
	}

	public void nativeadddestroy () {
		Show ("");
	}

	void Show (string ad) {
		shown = ad;
		Debug.Log ("AdsManager: native ad " + (ad == "" ? "dropped" : ad));
	}
}
