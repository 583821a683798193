using UnityEngine;

/// <summary>
/// Plays the round's music and effects: one looping source for the music, one for the effects.
/// </summary>
public class AudioController : MonoBehaviour {

	public AudioClip[] Effects;
	public AudioClip[] menuClips;
	public AudioClip[] pauseClips;
	// 0 play, 1 finish, 2 ready
	public AudioClip[] bgm;

	private AudioSource music;
	private AudioSource effect;
	
	void Awake () {
		music = gameObject.AddComponent<AudioSource>();
		music.loop = true;
		effect = gameObject.AddComponent<AudioSource>();
	}
	
	/// <summary>
	/// Kind "menu" or "pause" picks those clips; any other kind plays from Effects.
	/// </summary>
	public void AudioEffectPlayer(string kind, int index)
	{
		AudioClip[] clips = Effects;
		if(kind == "menu"){
			clips = menuClips;
		}
		else if(kind == "pause"){
			clips = pauseClips;
		}
		effect.volume = GameInfo.fxVolume;
		effect.PlayOneShot(clips[index]);
	}
	
	/// <summary>
	/// Index 3 stops the music; 0, 1 and 2 play the play, finish and ready music.
	/// </summary>
	public void AudioBGMPlayer(int index)
	{
		if(index == 3){
			music.Stop();
			return;
		}
		music.clip = bgm[index];
		music.volume = GameInfo.bgVolume;
		music.Play();
	}
	
	public void ResetAudioVolumn()
	{
		music.volume = GameInfo.bgVolume;
		effect.volume = GameInfo.fxVolume;
	}
}
