using UnityEngine;

public class MenuController : MonoBehaviour {

	public GameObject[] menu;
	public GameObject pauseSound; 

	GameEngine ge;

	void Start () {
		// This is null unless a GameEngine sits on the same object.
		ge = GetComponent (typeof(GameEngine)) as GameEngine;
	}

	/// <summary>
	/// Case 8 reads menu[5], so the array needs at least six entries. Case 4 mutes or unmutes all sound
	/// through the scene's AudioOnOff object.
	/// </summary>
	public void SigleMenuController	(int gubun) {

		switch(gubun)
		{
			case 0:
				GameInfo.gameState = GameInfo.GameStates.none;
				Instantiate(menu[0]);
			break;
			case 1:
				Instantiate(menu[1]);
				break;
			case 2:
				ge.GamePlayReady("quickPlay");
				break;
			case 3:
				ge.GamePlayReady("arcade");
			break;
			case 4:
				(GameObject.Find("AudioOnOff").GetComponent(typeof(AudioOnOffControl)) as AudioOnOffControl).AudioOnOff();
				break;
			case 5:
				(pauseSound.GetComponent(typeof(PauseSoundControl)) as PauseSoundControl).PauseControl("new");
				break;
			case 6:
				Instantiate(menu[3]);

				break;
			case 7:
				Instantiate(menu[4]);
				break;

			case 8:
				Instantiate(menu[5]);
				break;

		}

	}
}
