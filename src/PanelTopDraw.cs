/*
 * Runs the drawing screen's toolbar. Start rescales the layout, subscribes to the "pic", "bg" and
 * "changeDrawPen" Messenger events, registers as the Escape receiver and shows the starting pen
 * swatch. The pen, picture and background buttons broadcast "pause" and open a panel initialized
 * with the current pen type, stamp name or background type. The subscribed events update the
 * swatch, the stamp preview and the background. Back works as on the coloring screen but returns
 * to home.
 */
using UnityEngine;

public class PanelTopDraw : MonoBehaviour {
	
	public enum PenType{
			Single,
			Single2,
			Double,
			Light,
			Color,
			Easer,
	     }
	
	/// <summary>
	/// Starts as Single, the first enum value, until a changeDrawPen event other than Easer
	/// arrives.
	/// </summary>
	private PenType currentPenType;
	
	public GameObject buttonBack;
	public GameObject buttonPen;
	public GameObject buttonPic;
	public GameObject buttonEaser;
	public GameObject buttonBG;
	public GameObject buttonShare;
	public GameObject panel_drawPen;
	public GameObject panel_pic;
	public GameObject panel_bg;
	public GameObject panel_share;

	public GameObject penColorUp;
	public GameObject penColorDown;
	public GameObject penColorDown2;
	public GameObject panel_staticBG;
	public GameObject panel_pureBG;
	public GameObject panel_ban;
	
	public GameObject bgKuang;
	public GameObject bgKuang2;
	
	public GameObject p1;
	public GameObject p2;
	public GameObject p3;
	public GameObject p4;
	
	public GameObject pic;
	
	
	/// <summary>
	/// In onChangeBg, 1 selects the plain tinted background; any other value selects a sliced
	/// sprite background.
	/// </summary>
	private int BGType=1;
	private int BGid=1;
	
	private Color currentColor=Color.red;
	
	private string picName="stamp_1";
	
	// Use this for initialization
	void Start () {
		Exchange.HaveSave=false;
		
		UIAlignment();
		
		Messenger.AddListener<string>("pic",onChangePic);
		Messenger.AddListener<int,Color,string>("bg",onChangeBg);
		Messenger.AddListener<PenType,Color,Color>("changeDrawPen",onChangeDrawPen);
		
		setCurrentGO();
		init();
		
		InteractionControl.getInstance().sendMessages("UTAshowTableScreen",string.Empty);
	}
	
	
	private void setCurrentGO(){
		keyMonitor.getInstance().CurrentReceiver=this.gameObject;
	}
	
	
	/// <summary>
	/// Scales the whole toolbar uniformly by UIadaptation.getOnly(), then divides several y values
	/// by the same factor. With a factor of 1.25, y 400 becomes 320, which the 1.25 root scale
	/// brings back to 400 if these objects sit under this one. bgKuang's width is pinned to 640,
	/// and panel_staticBG to 610 by 915, before panel_ban is asked to calc, so calc sees the final
	/// sizes.
	/// </summary>
	private void UIAlignment(){
		gameObject.transform.localScale=new Vector3(UIadaptation.getOnly()*gameObject.transform.localScale.x,UIadaptation.getOnly()*gameObject.transform.localScale.y,1);
		
		bgKuang.GetComponent<tk2dSlicedSprite>().dimensions=new Vector2(640,bgKuang.GetComponent<tk2dSlicedSprite>().dimensions.y/UIadaptation.getOnly());
		
		bgKuang2.transform.localPosition=new Vector3(bgKuang2.transform.localPosition.x,bgKuang2.transform.localPosition.y/UIadaptation.getOnly(),1);
		
		p3.transform.localPosition=new Vector3(p3.transform.localPosition.x,p3.transform.localPosition.y/UIadaptation.getOnly(),1);
		p4.transform.localPosition=new Vector3(p4.transform.localPosition.x,p4.transform.localPosition.y/UIadaptation.getOnly(),1);
		
		
		panel_staticBG.GetComponent<tk2dSlicedSprite>().dimensions=new Vector2(610,915);
		
		panel_ban.SendMessage("calc");
	}
	
	
	private void init(){
		
		// The swatch starts from the saved single color in Exchange.drawSaveColorSingleC, with
		// white as the second color.
		onChangeDrawPen(currentPenType,Exchange.drawSaveColorSingleC,Color.white);
	}
	
	private void onKeyCode(KeyCode kc){
		if(kc==KeyCode.Escape){
			onBack();
		}
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	private void change(){
		Messenger.Broadcast<Color>("color",Color.red);
		Messenger.Broadcast<colorPenTye>("colorPenTye",colorPenTye.Pen);
		
	}
	
	private void onBack(){
		InteractionControl.getInstance ().sendMessages ("UTAclickButton", "clickDrawButton", "1");
		if(UserData.getInstance().EffectSound>=1){
			AudioManagerScript.getInstance().playButton();
		}
		// The first Back opens the share panel with init(2) and sets HaveSave; the next Back loads
		// the home scene.
		if(!Exchange.HaveSave){
			Exchange.HaveSave=true;
			onShareAuto();
			
		}else{
			Application.LoadLevel("home");
		}
	}
	
	private void onPen(){
		InteractionControl.getInstance ().sendMessages ("UTAclickButton", "clickDrawButton", "2");
		if(UserData.getInstance().EffectSound>=1){
			AudioManagerScript.getInstance().playButton();
		}
		Messenger.Broadcast<bool>("pause",true);
		GameObject obj = (GameObject)Instantiate(panel_drawPen);
		obj.GetComponent<PanelDrawPen>().init(currentPenType);
	}
	
	private void onPic(){
		InteractionControl.getInstance ().sendMessages ("UTAclickButton", "clickDrawButton", "3");
		if(UserData.getInstance().EffectSound>=1){
			AudioManagerScript.getInstance().playButton();
		}
		// Broadcasting the current picName also reaches this object's onChangePic, which sets the
		// same sprite again, before the pic panel opens with that name.
		Messenger.Broadcast<string>("pic",picName);
		Messenger.Broadcast<bool>("pause",true);
		GameObject obj = (GameObject)Instantiate(panel_pic);
		obj.GetComponent<PanelDrawPic>().init(picName);
	}
	
	private void onEaser(){
		InteractionControl.getInstance ().sendMessages ("UTAclickButton", "clickDrawButton", "4");
		if(UserData.getInstance().EffectSound>=1){
			AudioManagerScript.getInstance().playButton();
		}
		// onChangeDrawPen returns early for Easer, so currentPenType and the swatch keep the last
		// drawing pen while other "changeDrawPen" listeners receive the eraser.
		Messenger.Broadcast<PenType,Color,Color>("changeDrawPen",PenType.Easer,Color.white,Color.white);
	}
	
	private void onBG(){
		InteractionControl.getInstance ().sendMessages ("UTAclickButton", "clickDrawButton", "5");
		if(UserData.getInstance().EffectSound>=1){
			AudioManagerScript.getInstance().playButton();
		}
		Messenger.Broadcast<bool>("pause",true);
		GameObject obj = (GameObject)Instantiate(panel_bg);
		obj.GetComponent<PanelDrawBG>().init(BGType);
	}
	
	private void onShareAuto(){
		
		// shareCreateBy 2 marks the drawing screen as the share source; the coloring screen uses
		// 1.
		Exchange.shareCreateBy=2;
		Messenger.Broadcast<bool>("pause",true);
		GameObject obj=(GameObject)Instantiate(panel_share);
		obj.SendMessage("init",2);
	}
	
	private void onShare(){
		
		InteractionControl.getInstance ().sendMessages ("UTAclickButton", "clickDrawButton", "6");
		if(UserData.getInstance().EffectSound>=1){
			AudioManagerScript.getInstance().playButton();
		}
		Exchange.shareCreateBy=2;
		Messenger.Broadcast<bool>("pause",true);
		Instantiate(panel_share);
	}
	
	void OnEnable(){
	}
	
	
	
	/// <summary>
	/// For example, t 1 with c green hides panel_staticBG and tints panel_pureBG green, while t 2
	/// with an id shows panel_staticBG using that sprite and leaves c unused.
	/// </summary>
	private void onChangeBg(int t,Color c,string id){
		BGType=t;
	
		if(BGType==1){
			panel_staticBG.SetActive(false);
			panel_pureBG.SetActive(true);
			panel_pureBG.GetComponent<tk2dSprite>().color=c;
		}else{
			panel_staticBG.SetActive(true);
			panel_pureBG.SetActive(false);
			panel_staticBG.GetComponent<tk2dSlicedSprite>().SetSprite(id);
		}
		
	}
	
	
	private void onChangePic(string _name){
		picName=_name;
		pic.GetComponent<tk2dSprite>().SetSprite(_name);
	}
	
	
	/// <summary>
	/// Every type except Easer is stored, and each type picks its own sprites; Single, Single2 and
	/// Light use one lower swatch tinted with c1.
	/// </summary>
	private void onChangeDrawPen(PenType pt,Color c1,Color c2){
		
		if(pt==PenType.Easer){
			return;
		}
		currentPenType=pt;
		//单色笔刷 单色描边
		if(currentPenType==PenType.Single){
			penColorDown2.gameObject.SetActive(false);
			penColorDown.gameObject.SetActive(true);
			
			penColorDown.GetComponent<tk2dSprite>().SetSprite("draw_qbicd");
			penColorDown.GetComponent<tk2dSprite>().color=c1;
			penColorUp.GetComponent<tk2dSprite>().SetSprite("draw_qbic");
			//单色
		}else if(currentPenType==PenType.Single2){
			penColorDown2.gameObject.SetActive(false);
			penColorDown.gameObject.SetActive(true);
			
			penColorDown.GetComponent<tk2dSprite>().SetSprite("draw_fbicd");
			penColorDown.GetComponent<tk2dSprite>().color=c1;
			penColorUp.GetComponent<tk2dSprite>().SetSprite("draw_fbic");
			
			//双色
		}else if(currentPenType==PenType.Double){
			
			// Double shows both lower swatches: penColorDown takes c2 and penColorDown2 takes c1.
			penColorDown2.gameObject.SetActive(true);
			penColorDown.gameObject.SetActive(true);
			
			penColorDown.GetComponent<tk2dSprite>().SetSprite("draw_ssicd1");
			penColorDown.GetComponent<tk2dSprite>().color=c2;
			
			penColorDown2.GetComponent<tk2dSprite>().SetSprite("draw_ssicd2");
			penColorDown2.GetComponent<tk2dSprite>().color=c1;
			
			penColorUp.GetComponent<tk2dSprite>().SetSprite("draw_ssic");
			
			//炫彩
		}else if(currentPenType==PenType.Light){
			penColorDown2.gameObject.SetActive(false);
			penColorDown.gameObject.SetActive(true);
			
			penColorDown.GetComponent<tk2dSprite>().SetSprite("draw_ygbicd");
			penColorDown.GetComponent<tk2dSprite>().color=c1;
			penColorUp.GetComponent<tk2dSprite>().SetSprite("draw_ygbic");
			
			//彩虹
		}else if(currentPenType==PenType.Color){
			
			// Color hides both lower swatches, so c1 and c2 are ignored and only the upper sprite
			// changes.
			penColorDown2.gameObject.SetActive(false);
			penColorDown.gameObject.SetActive(false);
			
			penColorUp.GetComponent<tk2dSprite>().SetSprite("draw_sbic");
			
		}
	}
	
}
