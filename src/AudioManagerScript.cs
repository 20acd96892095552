using UnityEngine;

/// <summary>
/// Plays the background music and the button click through the sources that ItselfAudio holds.
/// </summary>
public class AudioManagerScript{
	
	private AudioManagerScript(){}
	private static AudioManagerScript am=new AudioManagerScript();
	
	public static AudioManagerScript getInstance(){
		return am;
	}
	
	private ItselfAudio getAudio(){
		return GameObject.Find("Itself").GetComponent<ItselfAudio>();
	}
	
	public void setBGmusic(bool on){
		ItselfAudio audio=getAudio();
		if(on){
			// bgNum runs from 1 to 8, the clips from 0 to 7.
			audio.music.clip=audio.bgClips[ItselfAudio.bgNum-1];
			audio.music.loop=true;
			audio.music.Play();
		}else{
			audio.music.Stop();
		}
	}
	
	public void playButton(){
		ItselfAudio audio=getAudio();
		audio.effect.PlayOneShot(audio.buttonClip);
	}
	
}
