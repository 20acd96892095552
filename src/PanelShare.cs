using UnityEngine;

/// <summary>
/// Share panel of both screens. The platform does the sharing of the picture.
/// </summary>
public class PanelShare : MonoBehaviour {
	
	// The screen the picture comes from: 1 colouring, 2 drawing. Only the automatic prompt is given it
	// by init; a manual share takes it from Exchange.
	private int createBy;
	
	private void init(int by){
		createBy=by;
	}
	
	private void onShare(){
		int by=createBy>0?createBy:Exchange.shareCreateBy;
		InteractionControl.getInstance().sendMessages("UTAshare",by.ToString());
	}
	
	private void onClose(){
		Messenger.Broadcast<bool>("pause",false);
		Destroy(gameObject);
	}
	
}
