using UnityEngine;

/// <summary>
/// Stamps below the picture on the colouring screen, shown in stamp mode.
/// </summary>
public class PanelDownPic : MonoBehaviour {
	
	private void onSelect(string _name){
		Messenger.Broadcast<string>("pic",_name);
	}
	
}
