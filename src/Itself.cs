using UnityEngine;

/// <summary>
/// Itself.
/// global object kept alive across scene loads
/// </summary>
public class Itself : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Surviving scene loads keeps this object alive for the whole run.
		DontDestroyOnLoad (this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
