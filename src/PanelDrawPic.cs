using UnityEngine;

/// <summary>
/// Stamp panel of the drawing screen.
/// </summary>
public class PanelDrawPic : MonoBehaviour {
	
	private string picName;
	
	public void init(string _name){
		picName=_name;
	}
	
	private void onSelect(string _name){
		Messenger.Broadcast<string>("pic",_name);
		Messenger.Broadcast<bool>("pause",false);
		Destroy(gameObject);
	}
	
}
