using UnityEngine;

/// <summary>
/// Sound sources of the persistent root, kept alive across scene loads like Itself.
/// </summary>
public class ItselfAudio : MonoBehaviour {
	
	// The background track, 1 to 8.
	public static int bgNum=1;
	
	public AudioSource music;
	public AudioSource effect;
	
	public AudioClip[] bgClips;
	public AudioClip buttonClip;
	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (this);
	}
	
}
