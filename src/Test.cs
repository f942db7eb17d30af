using UnityEngine;

/// <summary>
/// Logs when its renderer leaves or enters a camera's view.
/// </summary>
public class Test : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnBecameInvisible()
    {
        print("nu se vede");
    }

    void OnBecameVisible()
    {
        print("se vede");
    }
}
