using UnityEngine;

/// <summary>
/// Colour swatches below the picture on the colouring screen.
/// </summary>
public class PanelDownColor : MonoBehaviour {
	
	private void onSelect(Color c){
		Messenger.Broadcast<Color>("color",c);
	}
	
}
