/*
 * Shows paged help images, starting with tex[0]. Taps are turned into screen fractions and matched
 * against Inspector rectangles. The close action and Escape tell MainMenuControl to show menu 0
 * and destroy this object. The left and right actions change page, with a click sound. Needs an
 * object named "MainMenu" that carries a MainMenuControl.
 */
using UnityEngine;

public class HelpControl : MonoBehaviour {
	
	[System.Serializable]
	public class TouchData
	{
		public string act;
		public float _x1;
		public float _y1;
		public float _x2;
		public float _y2;
	}	
	public Texture2D[] tex;
	public TouchData[] touchData;
	
	private float _width;
	private float _height;
	private int touchLength;
	private MainMenuControl main;
	// Use this for initialization
	void Start () {
		guiTexture.texture = tex[0];
		
		touchLength = touchData.Length;
		
		main = GameObject.Find("MainMenu").GetComponent(typeof(MainMenuControl)) as MainMenuControl;
		
		_width = Screen.width;
		_height = Screen.height;
	}
	
	void Update()
	{
		// Escape closes the help only when this object has the clone name.
		if(Input.GetKeyUp(KeyCode.Escape) && gameObject.name == "Help(Clone)")
		{
			main.MenuControl(0);
			Destroy(gameObject);
		}
		if(Input.GetMouseButtonUp(0))
		{
			float now_x = Input.mousePosition.x / _width;
			float now_y = Input.mousePosition.y / _height;
			for(int i=0; i<touchLength; i++)
			{
				if(now_x > touchData[i]._x1 && now_x < touchData[i]._x2 && now_y > touchData[i]._y1 && now_y < touchData[i]._y2)
				{
					TouchedButton(touchData[i].act);
				}
			}
		}
	}
	
	private void TouchedButton(string act)
	{
		if(act != null)
		{
			switch(act)
			{
			case "helpX":
				main.MenuControl(0);
				Destroy(gameObject);
				break;
			case "helpRight":
				// Paging is keyed on the texture name, so tex[0..3] must be named help1 to help4.
				// Right does nothing on help4, and left does nothing on help1.
				if(guiTexture.texture.name == "help1")
				{
					main.MenuClickAudio(0);
					guiTexture.texture = tex[1];
				}
				else if(guiTexture.texture.name == "help2")
				{
					main.MenuClickAudio(0);
					guiTexture.texture = tex[2];
				}
				else if(guiTexture.texture.name == "help3")
				{
					main.MenuClickAudio(0);
					guiTexture.texture = tex[3];
				}
				break;
			case "helpLeft":
				if(guiTexture.texture.name == "help2")
				{
					main.MenuClickAudio(0);
					guiTexture.texture = tex[0];
				}
				else if(guiTexture.texture.name == "help3")
				{
					main.MenuClickAudio(0);
					guiTexture.texture = tex[1];
				}
				else if(guiTexture.texture.name == "help4")
				{
					main.MenuClickAudio(0);
					guiTexture.texture = tex[2];
				}
				break;
			}
		}
	}
}
