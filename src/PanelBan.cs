using UnityEngine;

/// <summary>
/// The canvas of both screens. It holds the tool in use; the painting itself is not part of this project.
/// </summary>
public class PanelBan : MonoBehaviour {
	
	public GameObject panel_staticBG;
	
	// 0 colour, 1 stamps.
	private int paintType;
	private bool easer;
	private bool pause;
	private colorPenTye pen;
	private PanelTopDraw.PenType drawPen;
	private Vector2 size;
	
	// Use this for initialization
	void Start () {
		Messenger.AddListener<bool>("pause",onPause);
		Messenger.AddListener<colorPenTye>("colorPenTye",onChangePen);
		Messenger.AddListener<PanelTopDraw.PenType,Color,Color>("changeDrawPen",onChangeDrawPen);
	}
	
	private void calc(){
		size=panel_staticBG.GetComponent<tk2dSlicedSprite>().dimensions;
	}
	
	private void onPause(bool p){
		pause=p;
	}
	
	private void onChangePaintType(int t){
		paintType=t;
	}
	
	private void onEaser(){
		easer=true;
	}
	
	private void onChangePen(colorPenTye pt){
		pen=pt;
		easer=false;
	}
	
	// A pen ends the eraser, which comes through the same channel.
	private void onChangeDrawPen(PanelTopDraw.PenType pt,Color c1,Color c2){
		easer=pt==PanelTopDraw.PenType.Easer;
		if(!easer){
			drawPen=pt;
		}
	}
	
}
