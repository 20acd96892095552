/*
 * Runs the coloring screen's toolbar. Start clears Exchange.HaveSave and subscribes to the
 * "color", "colorPenTye" and "pic" Messenger events, which keep the pen swatch and stamp preview
 * current. It also registers this object as the Escape receiver. paintType selects pen mode (0) or
 * stamp mode (1); onPic and onPen switch modes by sliding the two lower panels 1.5 units in
 * opposite directions. A "pause" broadcast comes before each panel that is opened here.
 */
using UnityEngine;
using DG.Tweening;

public enum colorPenTye {
	Crayon,
	Pen
}

public class PanelTop : MonoBehaviour {

	public GameObject buttonBack;
	public GameObject buttonPen;
	public GameObject buttonPic;
	public GameObject buttonEaser;
	public GameObject buttonShare;
	
	// panel
	public GameObject panel_pen;
	public GameObject panel_ban;
	public GameObject panel_share;
	
	
	// buttonPen state
	public GameObject penColorUp;
	public GameObject penColorDown;
	
	//pic state
	public GameObject panel_downColor;
	public GameObject panel_downPic;
	public GameObject pic;
	private int paintType;
	
	/// <summary>
	/// 93/255, 255/255 and 180/255 give roughly (0.36, 1, 0.71), the starting swatch tint that init
	/// applies.
	/// </summary>
	private Color currentColor=new Color(93/255.0f,255/255.0f,180/255.0f);
	private colorPenTye pt=colorPenTye.Crayon;
	
	private string picName="stamp_1";
	
	static TweenCallback dw;
	
	// Use this for initialization
	void Start () {
		Exchange.HaveSave=false;
		
		UIAlignment();
		
		Messenger.AddListener<Color>("color",onChangeColor);
		Messenger.AddListener<colorPenTye>("colorPenTye",onChangePen);
		Messenger.AddListener<string>("pic",onChangePic);
		
		setCurrentGO ();
		init ();
		
		InteractionControl.getInstance ().sendMessages ("UTAshowProgress", string.Empty);
		InteractionControl.getInstance().sendMessages("UTAshowTableScreen",string.Empty);
	}
	
	private void setCurrentGO(){
		keyMonitor.getInstance().CurrentReceiver=this.gameObject;
	}
	
	/// <summary>
	/// The local x of four buttons is multiplied by the UIadaptation.getXY() x factor; buttonPic is
	/// not moved.
	/// </summary>
	private void UIAlignment(){
		buttonBack.transform.localPosition= new Vector3(UIadaptation.getXY().x*buttonBack.transform.localPosition.x,buttonBack.transform.localPosition.y,0);
		buttonPen.transform.localPosition= new Vector3(UIadaptation.getXY().x*buttonPen.transform.localPosition.x,buttonPen.transform.localPosition.y,0);
		buttonEaser.transform.localPosition= new Vector3(UIadaptation.getXY().x*buttonEaser.transform.localPosition.x,buttonEaser.transform.localPosition.y,0);
		buttonShare.transform.localPosition= new Vector3(UIadaptation.getXY().x*buttonShare.transform.localPosition.x,buttonShare.transform.localPosition.y,0);
	}
	
	private void onKeyCode(KeyCode kc){
		if(kc==KeyCode.Escape){
			onBack();
		}
	}
	
	private void init(){
		
		penColorDown.GetComponent<tk2dSprite>().color=currentColor;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void change(){
		Messenger.Broadcast<Color>("color",Color.red);
		Messenger.Broadcast<colorPenTye>("colorPenTye",colorPenTye.Pen);
		
	}
	
	private void onBack(){
		
		InteractionControl.getInstance().sendMessages ("UTAclickButton", "clickColorButton", "1");
		
		if(UserData.getInstance().EffectSound>=1){
			AudioManagerScript.getInstance().playButton();
		}
		
		// The first Back on this screen opens the share panel instead of leaving and sets
		// HaveSave. The next Back, or Escape through onKeyCode, loads selectColor.
		if(!Exchange.HaveSave){
			Exchange.HaveSave=true;
			onShareAuto();
			
		}else{
			Application.LoadLevel("selectColor");
		}
	}
	
	private void onPen(){
		InteractionControl.getInstance ().sendMessages ("UTAclickButton", "clickColorButton", "2");
		if(UserData.getInstance().EffectSound>=1){
			AudioManagerScript.getInstance().playButton();
		}
		
		// Leaving stamp mode reverses onPic's slide (the pic panel moves down 1.5 and the color
		// panel up 1.5, over 0.2 s) and tells panel_ban the mode is now 0. In pen mode only the
		// pen panel opens. Either way the new panel gets pt through init.
		if(paintType==1){
			paintType=0;
			Messenger.Broadcast<bool>("pause",true);
			panel_ban.SendMessage("onChangePaintType",paintType);
			GameObject obj =(GameObject) Instantiate(panel_pen);
			obj.SendMessage("init",pt);
			
			panel_downPic.transform.DOLocalMoveY(panel_downPic.transform.localPosition.y-1.5f,0.2f,false);
			panel_downColor.transform.DOLocalMoveY(panel_downColor.transform.localPosition.y+1.5f,0.2f,false);
		}else{
			Messenger.Broadcast<bool>("pause",true);
			GameObject obj =(GameObject) Instantiate(panel_pen);
			obj.SendMessage("init",pt);
		}
		
	}
	
	private void onPic(){
		InteractionControl.getInstance ().sendMessages ("UTAclickButton", "clickColorButton", "3");
		if(UserData.getInstance().EffectSound>=1){
			AudioManagerScript.getInstance().playButton();
		}
		// When stamp mode is already on, the click does nothing beyond the button message and
		// sound.
		if(paintType==1){
			
		}else{
			paintType=1;
			Messenger.Broadcast<bool>("pause",true);
			panel_ban.SendMessage("onChangePaintType",paintType);
			// Input stays locked and the scene paused while the panels slide; the OnComplete
			// callback on the second tween unpauses and unlocks after its 0.2 s move.
			LockScreen.getInstance().lockAll();
			panel_downPic.transform.DOLocalMoveY(panel_downPic.transform.localPosition.y+1.5f,0.2f,false);
	        panel_downColor.transform.DOLocalMoveY(panel_downColor.transform.localPosition.y-1.5f,0.2f,false).OnComplete(()=>{
				Messenger.Broadcast<bool>("pause",false);
				LockScreen.getInstance().unlockAll();
			});	
		}
	}
	
	
	private void onEaser(){
		InteractionControl.getInstance ().sendMessages ("UTAclickButton", "clickColorButton", "4");
		if(UserData.getInstance().EffectSound>=1){
			AudioManagerScript.getInstance().playButton();
		}
		panel_ban.SendMessage("onEaser");
	}
	
	
	private void onShareAuto(){
		
		// shareCreateBy 1 marks the coloring screen as the share source, and the new panel
		// receives init(1); onShare does not send init.
		Exchange.shareCreateBy=1;
		Messenger.Broadcast<bool>("pause",true);
		GameObject obj=(GameObject)Instantiate(panel_share);
		obj.SendMessage("init",1);
	}
	
	private void onShare(){
		
		InteractionControl.getInstance ().sendMessages ("UTAclickButton", "clickColorButton", "5");
		if(UserData.getInstance().EffectSound>=1){
			AudioManagerScript.getInstance().playButton();
		}
		Exchange.shareCreateBy=1;
		Messenger.Broadcast<bool>("pause",true);
		Instantiate(panel_share);
	}
	
	
	
	/// <summary>
	/// Storing currentColor lets onChangePen reapply the tint after it swaps the sprites.
	/// </summary>
	private void onChangeColor(Color c){
		currentColor=c;
		penColorDown.GetComponent<tk2dSprite>().color=c;
	}
	
	private void onChangePen(colorPenTye _pt){
		pt=_pt;
		if(_pt==colorPenTye.Crayon){
			penColorUp.GetComponent<tk2dSprite>().SetSprite("coloring_suyd");
			penColorDown.GetComponent<tk2dSprite>().SetSprite("coloring_suys");
			penColorDown.GetComponent<tk2dSprite>().color=currentColor;
			penColorDown.transform.localEulerAngles=new Vector3(0,0,0);
		}else{
			penColorUp.GetComponent<tk2dSprite>().SetSprite("coloring_lb");
			penColorDown.GetComponent<tk2dSprite>().SetSprite("coloring_lbd");
			penColorDown.GetComponent<tk2dSprite>().color=currentColor;
			// The pen variant turns the lower swatch -30 degrees about z, and the crayon branch
			// resets it to 0, so switching back undoes the tilt.
			penColorDown.transform.localEulerAngles=new Vector3(0,0,-30);
		}
		
	}
	
	private void onChangePic(string _name){
		picName=_name;
		pic.GetComponent<tk2dSprite>().SetSprite(_name);
	}
	
}
