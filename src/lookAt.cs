using UnityEngine;

/// <summary>
/// Keeps this object turned toward the first "droppoint" object found.
/// </summary>
public class lookAt : MonoBehaviour {

    public Transform target;

	// Use this for initialization
	void Start () {
        
        // Delayed 0.1 s, so target stays unset until then.
        Invoke("Wait", 0.1f);
 
    }

	// Update is called once per frame
	void Update () {
        transform.LookAt(target);
	}

    void Wait()
    {
        target = GameObject.FindGameObjectWithTag("droppoint").transform;
    }
}
