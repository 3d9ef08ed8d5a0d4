using UnityEngine;

public class demoTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Public so a UI button can call it; it needs AdsManager.Instance set in the scene.
	/// </summary>
	public void NativeLarge() {
		AdsManager.Instance.nativeadd ();
	}

	public void NativeSmall() {

	}
}
