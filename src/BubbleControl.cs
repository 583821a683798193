/*
 * Raises a GUI texture from below the screen, using coordinates laid out for 480×320 and scaled to
 * the real resolution. gubun 2 starts on the right at x = 332; any other value starts at x = -16.
 */
using UnityEngine;
using System.Collections;

public class BubbleControl : MonoBehaviour
{	
	private float _defaultWidth = 480;
	private float _defaultHeight = 320;
	
	public void bubbleTexSetting(int gubun)
	{
		StartCoroutine(MoveUpBubble(gubun));
	}
	IEnumerator MoveUpBubble(int gubun)
	{
		float xPos = -16f;
		float yPos = -185f;
		float _rateX = Screen.width / _defaultWidth;
		float _rateY = Screen.height / _defaultHeight;
		if(gubun == 2)
		{
			xPos = 332f;
		}
		
		xPos = xPos * _rateX;
		yPos = yPos * _rateY;
		
		// Steps of 15 scaled pixels per frame take y from -185 to past 300, which is 33 frames.
		while(yPos < (300 * _rateY))
		{
			// Width and height are both scaled by the vertical ratio, so the image keeps its
			// aspect ratio.
			guiTexture.pixelInset = new Rect(xPos, yPos, 128*_rateY, 256*_rateY);
			yPos = yPos + (15 * _rateY);
			yield return true;
		}
	}
}
