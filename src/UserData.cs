using UnityEngine;

/// <summary>
/// Player settings kept with PlayerPrefs. A sound counts as on (1) until it is first set.
/// </summary>
public class UserData{
	
	private UserData(){}
	private static UserData ud=new UserData();
	
	public static UserData getInstance(){
		return ud;
	}
	
	public int MusicSound{
		set{
			PlayerPrefs.SetInt("MusicSound",value);
		}
		get{
			return PlayerPrefs.GetInt("MusicSound",1);
		}
	}
	
	public int EffectSound{
		set{
			PlayerPrefs.SetInt("EffectSound",value);
		}
		get{
			return PlayerPrefs.GetInt("EffectSound",1);
		}
	}
	
}
