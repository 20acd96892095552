/*
 * Blocks scene input by enabling the BoxCollider on the object tagged "locker". The lookup runs
 * once, when the static instance is built, so if no such object exists at that moment every call
 * does nothing and isLocking returns false.
 */
using UnityEngine;

/// <summary>
/// locks or unlocks input on the whole scene
/// </summary>
public class LockScreen{
	
	private GameObject locker;
	
	private LockScreen(){
		locker=GameObject.FindGameObjectWithTag("locker");
		
	}
	
	private static LockScreen ls=new LockScreen();
	
	public static LockScreen getInstance(){
		return ls;
	}
	
	public void lockAll(){
		if(locker!=null){
			this.locker.GetComponent<BoxCollider>().enabled=true;
		}
		
	}
	
	public void unlockAll(){
		if(locker!=null){
			this.locker.GetComponent<BoxCollider>().enabled=false;
		}
	}
	
	
	public bool isLocking(){
		if(locker!=null && locker.GetComponent<BoxCollider>().enabled){
			return true;
		}else{
			return false;
		}
	}
	
	
}
