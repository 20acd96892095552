/*
 * Forwards Escape or the A key to whichever GameObject last set keyMonitor.CurrentReceiver,
 * calling its onKeyCode through SendMessage, but only while LockScreen is not locking;
 * DontDestroyOnLoad keeps the monitor alive across scenes.
 */
using UnityEngine;

public class ItselfKeyMonitor : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (this);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!LockScreen.getInstance().isLocking()){
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.A)){
			keyMonitor.getInstance().receiverKeyCode(KeyCode.Escape);
		}
			
		}
			
	}
}

public class keyMonitor{
	
	private GameObject currentReceiver;
	
	private keyMonitor(){}
	private static keyMonitor km=new keyMonitor();
	
	
	public static keyMonitor getInstance(){
		return km;
	}
	
	public void receiverKeyCode(KeyCode kc){
		
		if(kc==KeyCode.Escape){
			// Unity's bool test also skips a receiver that was destroyed when a scene unloaded.
			if(currentReceiver){
				currentReceiver.SendMessage("onKeyCode",kc);
			}
		}
		
	}
	
	public GameObject CurrentReceiver{
		set{
			this.currentReceiver=value;
		}
		get{
			return this.currentReceiver;
		}
		
	}

}
