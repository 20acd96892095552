using UnityEngine;

/// <summary>
/// Calls the phone side (the activity, with its ads and analytics) through Unity's Android bridge.
/// </summary>
public class InteractionControl{
	
	private AndroidJavaObject activity;
	
	private InteractionControl(){
		AndroidJavaClass player=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity=player.GetStatic<AndroidJavaObject>("currentActivity");
	}
	private static InteractionControl ic=new InteractionControl();
	
	public static InteractionControl getInstance(){
		return ic;
	}
	
	public void sendMessages(string method,string arg){
		activity.Call(method,arg);
	}
	
	public void sendMessages(string method,string arg1,string arg2){
		activity.Call(method,arg1,arg2);
	}
	
	// The object's name is passed so that the phone can send its answer back to it.
	public void sendMessages(string method,GameObject go){
		activity.Call(method,go.name);
	}
	
}
