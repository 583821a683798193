/*
 * Scales one on-screen element at Awake from a 480×320 layout to the actual screen. A GUITexture
 * has its pixel inset scaled; otherwise a GUIText has its offset scaled and may take smallFont;
 * otherwise the transform's x and y scale are multiplied. At 960×640 both rates are 2, so an inset
 * of (10, 20, 50, 30) becomes (20, 40, 100, 60).
 */
using UnityEngine;
public class SRDetector : MonoBehaviour {

	private float _currentWidth;
	private float _currentHeight;
	private float _defaultWidth = 480f;
	private float _defaultHeight = 320f;
	private float _rateX;
	private float _rateY;
	private float _reX;
	private float _reY;
	private float _reW;
	private float _reH;

	public Font smallFont;
	
	void Awake()
	{
		// A 768×1024 report is handled as 1024 wide and 682.6 high, giving rates of about 2.13 on
		// both axes.
		if (Screen.width == 768 && Screen.height == 1024) {
			_currentWidth = Screen.height;
			_currentHeight = 682.6f;
		} else {
			_currentWidth = Screen.width;
			_currentHeight = Screen.height;
		}
		// set size
		if (_currentWidth != _defaultWidth || _currentHeight != _defaultHeight)
		{
			_rateX = _currentWidth/_defaultWidth;
			_rateY = _currentHeight/_defaultHeight;
			if (guiTexture) {
				_reX = guiTexture.pixelInset.x*_rateX;
				_reY = guiTexture.pixelInset.y*_rateY;
				_reW = guiTexture.pixelInset.width*_rateX;
				_reH = guiTexture.pixelInset.height*_rateY;
				guiTexture.pixelInset = new Rect(_reX,_reY,_reW,_reH);
			} else if (guiText) {
				_reX = guiText.pixelOffset.x*_rateX;
				_reY = guiText.pixelOffset.y*_rateY;
				guiText.pixelOffset = new Vector2(_reX,_reY);
				if (smallFont != null) {
					guiText.font = smallFont;
				}
			} else if (gameObject) {//attach on game objects
				Transform trans = gameObject.transform;
				_reX = trans.localScale.x*_rateX;
				_reY = trans.localScale.y*_rateY;
				trans.localScale = new Vector3(_reX,_reY,trans.localScale.z);
			}
		}
	}
}
