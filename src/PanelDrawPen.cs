using UnityEngine;

/// <summary>
/// Pen panel of the drawing screen. The user picks a pen and its colours; closing hands them to the toolbar
/// and the board.
/// </summary>
public class PanelDrawPen : MonoBehaviour {
	
	private PanelTopDraw.PenType penType;
	
	// The Double pen uses both colours, the other pens only the first.
	private Color color1;
	private Color color2=Color.white;
	
	public void init(PanelTopDraw.PenType pt){
		penType=pt;
		color1=Exchange.drawSaveColorSingleC;
	}
	
	private void onSelect(PanelTopDraw.PenType pt){
		penType=pt;
	}
	
	private void onColor(Color c){
		color1=c;
	}
	
	private void onColor2(Color c){
		color2=c;
	}
	
	private void onClose(){
		Exchange.drawSaveColorSingleC=color1;
		Messenger.Broadcast<PanelTopDraw.PenType,Color,Color>("changeDrawPen",penType,color1,color2);
		Messenger.Broadcast<bool>("pause",false);
		Destroy(gameObject);
	}
	
}
