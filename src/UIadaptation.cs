using UnityEngine;

/// <summary>
/// The game is laid out for 640x960 and the camera shows a fixed height, so the layout is spread to the
/// screen width by the screen's aspect against 640/960.
/// </summary>
public class UIadaptation{
	
	public static Vector2 getXY(){
		return new Vector2(getOnly(),1);
	}
	
	public static float getOnly(){
		return ((float)Screen.width/Screen.height)/(640/960.0f);
	}
	
}
