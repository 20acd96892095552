using UnityEngine;

/// <summary>
/// The input blockers behind panels, tagged "mask".
/// </summary>
public class PanelMask{
	
	private PanelMask(){}
	private static PanelMask pm=new PanelMask();
	
	public static PanelMask getInstance(){
		return pm;
	}
	
	public void unMaskAll(){
		foreach(GameObject mask in GameObject.FindGameObjectsWithTag("mask")){
			mask.SetActive(false);
		}
	}
	
}
