/*
 * Toggles all audio between full volume and silence, keeping GameInfo.AudioOff and the icon in
 * step.
 */
using UnityEngine;

public class AudioOnOffControl : MonoBehaviour {

	public Texture2D audioOn;
	public Texture2D audioOff;

	/// <summary>
	/// Start only sets the icon, not the volume.
	/// </summary>
	void Start () {
		if(GameInfo.AudioOff)
		{
			guiTexture.texture = audioOff;
		}
	}

	public void AudioOnOff () {
		if(!GameInfo.AudioOff)
		{
			guiTexture.texture = audioOff;
			AudioListener.volume = 0;
			GameInfo.AudioOff = true;
		}else {
			guiTexture.texture = audioOn;
			AudioListener.volume = 1;
			GameInfo.AudioOff = false;
		}
	}
}
