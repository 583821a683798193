/*
 * Shows a red "+5" GUI text on start, placed at a pixel offset chosen by whether the mode is quick
 * play.
 */
using UnityEngine;

public class AddScoreControl : MonoBehaviour
{
	void Start()
	{
		guiText.text = "+5";
		guiText.material.color = new Color(1f, 0f, 0f, 1f);
		if(GameInfo.gameMode == GameInfo.GameModes.quickPlay)
		{
			guiText.pixelOffset = new Vector2(184f, 299f);
		}
		else
		{
			guiText.pixelOffset = new Vector2(259f, 297f);
		}
	}
}
