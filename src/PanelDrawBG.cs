using UnityEngine;

/// <summary>
/// Background panel of the drawing screen: a plain colour (type 1) or an image (type 2).
/// </summary>
public class PanelDrawBG : MonoBehaviour {
	
	private int bgType;
	
	public void init(int t){
		bgType=t;
	}
	
	private void onColor(Color c){
		onChange(1,c,string.Empty);
	}
	
	private void onImage(string id){
		onChange(2,Color.white,id);
	}
	
	private void onChange(int t,Color c,string id){
		Messenger.Broadcast<int,Color,string>("bg",t,c,id);
		Messenger.Broadcast<bool>("pause",false);
		Destroy(gameObject);
	}
	
}
