/*
 * Runs the home screen. Start registers this object as the key receiver, spreads the four buttons
 * across the screen, and sets the music and effect button sprites and the background music from
 * the saved UserData levels. Update tints three sprites every frame on separate ping-pong cycles.
 * The button handlers toggle the UserData sound settings or load the drawing or coloring scene,
 * and onKeyCode handles Escape passed on by keyMonitor.
 */
using UnityEngine;

public class HomeControl : MonoBehaviour {
	
	public GameObject buttonSoundEffect;
	public GameObject buttonSoundMusic;
	public GameObject buttonColor;
	public GameObject buttonDraw;
	
	
	public GameObject bg;
	public GameObject bg1;
	public GameObject bg2;
	
	public GameObject h1;
	public GameObject h2;
	public GameObject h3;
	
	public GameObject qq;
	
	private float deltaTime;
	private float deltaTime2;
	private  float alpha1;
	private bool isBg1;
	private bool isBg2;
	
	private float alpha2=1;
	private float value=0.02f;
	
	
	
	void Update(){
		
		
		// Mathf.PingPong(Time.time, 3) rises from 0 to 3 and back, so dividing by 3 gives a 0..1
		// blend that repeats every 6 seconds; at Time.time 1.5, t is 0.5 and h1 sits halfway
		// between white and green.
		float t = Mathf.PingPong(Time.time, 3) / 3;
   		// 设置颜色
  		 h1.GetComponent<tk2dSprite>().color = Color.Lerp(Color.white, Color.green, t);
		
		
		// The 3.5 and 4 periods give 7 and 8 second cycles, so h2 and h3 drift out of step with h1
		// instead of pulsing together.
		float t2 = Mathf.PingPong(Time.time, 3.5f) / 3.5f;
   		// 设置颜色
  		 h2.GetComponent<tk2dSprite>().color = Color.Lerp(Color.white, Color.yellow, t2);
		
		float t3 = Mathf.PingPong(Time.time, 4) / 4;
   		// 设置颜色
  		 h3.GetComponent<tk2dSprite>().color = Color.Lerp(Color.white, Color.red, t3);
		
	}
	
	
	
	
	
	
	/// <summary>
	/// Each button's local x is multiplied by the x factor from UIadaptation.getXY(), y is kept and
	/// z is forced to 0; a factor of 1.2 moves a button at x 100 to 120, and a second run would
	/// compound the factor.
	/// </summary>
	private void UIAlignment(){
		// As on the toolbars, only x is spread to the screen width.
		buttonSoundEffect.transform.localPosition= new Vector3(UIadaptation.getXY().x*buttonSoundEffect.transform.localPosition.x,buttonSoundEffect.transform.localPosition.y,0);
		buttonSoundMusic.transform.localPosition= new Vector3(UIadaptation.getXY().x*buttonSoundMusic.transform.localPosition.x,buttonSoundMusic.transform.localPosition.y,0);
		buttonColor.transform.localPosition= new Vector3(UIadaptation.getXY().x*buttonColor.transform.localPosition.x,buttonColor.transform.localPosition.y,0);
		buttonDraw.transform.localPosition= new Vector3(UIadaptation.getXY().x*buttonDraw.transform.localPosition.x,buttonDraw.transform.localPosition.y,0);
	}
	
	

	// Use this for initialization
	void Start () {
	
		// The mask is cleared and this object is made the key receiver before the sound setup, so
		// Escape presses reach onKeyCode here rather than the previous receiver.
		PanelMask.getInstance().unMaskAll();
		setCurrentGO();
		UIAlignment();
		
		// A MusicSound of 1 or more counts as on; the integer Random.Range(1,9) picks
		// ItselfAudio.bgNum from 1 to 8, because the upper bound is exclusive, before the music
		// starts.
		if(UserData.getInstance().MusicSound>=1){
			ItselfAudio.bgNum=Random.Range(1,9);
			buttonSoundMusic.GetComponent<tk2dSprite>().SetSprite("home_musicON");
			AudioManagerScript.getInstance().setBGmusic(true);
		}else{
			buttonSoundMusic.GetComponent<tk2dSprite>().SetSprite("home_musicOFF");
			AudioManagerScript.getInstance().setBGmusic(false);
		}
		
		if(UserData.getInstance().EffectSound>=1){
			ItselfAudio.bgNum=Random.Range(1,9);
			buttonSoundEffect.GetComponent<tk2dSprite>().SetSprite("home_effectON");
		}else{
			buttonSoundEffect.GetComponent<tk2dSprite>().SetSprite("home_effectOFF");
		}
		
		InteractionControl.getInstance().sendMessages("UTAshowAll",string.Empty);
		InteractionControl.getInstance().sendMessages("UTAshowQQqun",this.gameObject);

	}
	
	
	private void setCurrentGO(){
		
		keyMonitor.getInstance().CurrentReceiver=this.gameObject;
	}
	
	void OnEnable(){
	}
	
	void OnDisable(){
	}
	
	
	
	private void onSoundMusic(){
		
		
		InteractionControl.getInstance ().sendMessages ("UTAclickButton", "UTAclickButton", "4");
		
		// ON
		if(UserData.getInstance().MusicSound>= 1){
			
			UserData.getInstance().MusicSound=0;
			buttonSoundMusic.GetComponent<tk2dSprite>().SetSprite("home_musicOFF");
			AudioManagerScript.getInstance().setBGmusic(false);
			
		//OFF
		}else{
			
			ItselfAudio.bgNum=Random.Range(1,9);
			
			UserData.getInstance().MusicSound=1;
			buttonSoundMusic.GetComponent<tk2dSprite>().SetSprite("home_musicON");
			AudioManagerScript.getInstance().setBGmusic(true);
		}
	}
	
	private void onSoundEffect(){
		
		InteractionControl.getInstance ().sendMessages ("UTAclickButton", "UTAclickButton", "3");
		
		// ON
		if(UserData.getInstance().EffectSound>= 1){
			
			UserData.getInstance().EffectSound=0;
			
			buttonSoundEffect.GetComponent<tk2dSprite>().SetSprite("home_effectOFF");
		//OFF
		}else{
			UserData.getInstance().EffectSound=1;
			buttonSoundEffect.GetComponent<tk2dSprite>().SetSprite("home_effectON");
		}
		
		
	}
	
	
	private void onBack(){
		
				
		InteractionControl.getInstance().sendMessages("UTAopenBack",string.Empty);
	}
	
	
	private void onPen(){
		
		InteractionControl.getInstance ().sendMessages ("UTAclickButton", "UTAclickButton", "2");
		if(UserData.getInstance().EffectSound>=1){
			AudioManagerScript.getInstance().playButton();
		}
		
		Application.LoadLevel("drawGame");
	}
	
	private void onColor(){
		
		InteractionControl.getInstance ().sendMessages ("UTAclickButton", "clickMainButton", "1");
		
		if(UserData.getInstance().EffectSound>=1){
			AudioManagerScript.getInstance().playButton();
		}
		
		Application.LoadLevel("selectColor");
	}
	
	
	private void onKeyCode(KeyCode kc){
		if(kc==KeyCode.Escape){
			
			InteractionControl.getInstance().sendMessages("UTAshowExitAD",string.Empty);
				
		
		}
			
	}
	
	/// <summary>
	/// A reply of "0" hides qq; any other string is shown, unchanged, in the child "num" text mesh.
	/// </summary>
	private void getQQ(string rs){
		if(rs.Equals("0")){
			qq.SetActive(false);
		}else{
			qq.SetActive(true);
			
			qq.transform.FindChild("num").GetComponent<tk2dTextMesh>().text=rs;
		}
	}
	
}
