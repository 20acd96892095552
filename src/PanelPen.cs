using UnityEngine;

/// <summary>
/// Pen panel of the colouring screen: crayon or pen.
/// </summary>
public class PanelPen : MonoBehaviour {
	
	private colorPenTye pt;
	
	private void init(colorPenTye _pt){
		pt=_pt;
	}
	
	private void onSelect(colorPenTye _pt){
		Messenger.Broadcast<colorPenTye>("colorPenTye",_pt);
		Messenger.Broadcast<bool>("pause",false);
		Destroy(gameObject);
	}
	
}
