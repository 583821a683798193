/*
 * Shows the end-of-game score screen for the current mode. Start displays the score and mode,
 * calls GameCenterBinding.reportScore when Game Center is on, and decides whether the score can
 * enter the saved top-ten list. On the first run it opens the on-screen keyboard for a name, and
 * OnGUI calls ShowList once the keyboard is done; on later runs Start calls ShowList directly.
 * ShowList merges the score into the stored 'name,score|' list, saves it, and leaves the new
 * entry's 1-based position in saveRank. OnGUI reads the saved list back on every GUI pass and
 * draws rank, name and score rows scaled to the screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreListControl : MonoBehaviour 
{
	public GameObject bubbles;
	public GameObject modeText;
	public GameObject scoreText;
	public GameObject waitMsg;
	
	/// <summary>
	/// _rateX and _rateY scale positions laid out for a 480 by 320 screen; on a 960 by 640 screen
	/// both are 2.
	/// </summary>
	private float _rateX;
	private float _rateY;
	private float _defaultWidth = 480;
	private float _defaultHeight = 320;
	private float _width;
	private float _height;
	public GUISkin _skin;
	private TouchScreenKeyboard keyboard;
	private List<GameCenterLeaderboard> leaderboards;
	/// <summary>
	/// Kept in a field so OnDestroy can remove the same delegate that Start added; it stays null
	/// when Game Center is off.
	/// </summary>
	private System.Action<List<GameCenterLeaderboard>> categoriesLoaded;
	
	/// <summary>
	/// isShowList lets OnGUI call ShowList only once after the keyboard closes. isList stays true
	/// inside ShowList until the new score has been placed, so it must be true when ShowList
	/// starts.
	/// </summary>
	private bool isShowList = true;
	private bool isList = true;
	/// <summary>
	/// isOpenName is true when the score can enter the top ten; saveRank is the 1-based position
	/// ShowList gave the new entry, or 0 if it got none.
	/// </summary>
	private bool isOpenName;
	private int saveRank;
	
	// Use this for initialization
	void Start () 
	{
		bubbles.active = false;
		waitMsg.active = false;
		
		if(GameInfo.gameCenter)
		{
			// Keeps the leaderboard list that Game Center delivers later, until OnDestroy.
			categoriesLoaded = 
			delegate(List<GameCenterLeaderboard> leaderboards) 
			{
				this.leaderboards = leaderboards;
			};
			GameCenterManager.categoriesLoaded += categoriesLoaded;
		}

		if(GameInfo.gameCenter)
		{
			if(GameInfo.gameMode == GameInfo.GameModes.quickPlay)
			{
				GameCenterBinding.reportScore(GameInfo.totalScore,"QuickPlay");
			}
			else if(GameInfo.gameMode == GameInfo.GameModes.arcade)
			{
				GameCenterBinding.reportScore(GameInfo.totalScore,"Arcade");
			}
		}

		_width = Screen.width;
		_height = Screen.height;
		// Screen.width is an int but _defaultWidth is a float, so this divides in floating point:
		// a width of 800 gives about 1.667.
		_rateX= Screen.width/_defaultWidth;
		_rateY= Screen.height/_defaultHeight;
		
		isOpenName = false;
		isList = true;
		saveRank = 0;
		
		PlayerPrefsX.GetGameData();
		scoreText.guiText.text = ("Score : " + GameInfo.totalScore.ToString());
		
		if(GameInfo.gameMode == GameInfo.GameModes.quickPlay)
		{
			modeText.guiText.text = "Quick Play";
			// Entries are 'name,score' strings. The loops treat the last split element as not an
			// entry, which matches ShowList ending every entry, the last one included, with '|'.
			// Fewer than ten entries means any score gets in.
			string[] tempScore = PlayerPrefsX.GetStringArray("QuickScore",'|');
			if(tempScore.Length-1 < 10)
				isOpenName = true;
			
			for (int i = 0; i < tempScore.Length-1; i++) 
			{
				string[] splitScore = tempScore[i].Split(',');
				// A score equal to a stored one also qualifies; int.Parse throws if the score
				// field is not an integer.
				if(GameInfo.totalScore >= int.Parse(splitScore[1]))
				{
					isOpenName = true ;
				}
			}
		}
		else if(GameInfo.gameMode == GameInfo.GameModes.arcade)
		{
			modeText.guiText.text = "Arcade";
			// Same check as Quick Play, made against the Arcade list.
			string[] tempScore = PlayerPrefsX.GetStringArray("ArcadeScore",'|');
			if(tempScore.Length-1 < 10)
				isOpenName = true;
			
			for (int i = 0; i < tempScore.Length-1; i++) 
			{
				string[] splitScore = tempScore[i].Split(',');
				if(GameInfo.totalScore >= int.Parse(splitScore[1]))
				{
					isOpenName = true ;
				}
			}
		}
		// Each RGB component is divided by 255 to get the 0 to 1 range Color expects; alpha is
		// fully opaque.
		modeText.guiText.material.color = new Color(96/(float)255,71/(float)255,222/(float)255,1);
		
		if(!isOpenName)
		{
			GameInfo.isNameShow = true;
			if(GameInfo.playerName == "Unknown")
			{
				GameInfo.playerName = "Name";	
			}
		}
		
		// The keyboard opens only when the 'isFirst' key is missing, and the else branch clears
		// isOpenName, so keyboard is never null while isOpenName is true. OnGUI depends on this by
		// testing isOpenName before keyboard.done.
		if (!PlayerPrefs.HasKey("isFirst"))
		{
			keyboard = TouchScreenKeyboard.Open(GameInfo.playerName, TouchScreenKeyboardType.ASCIICapable);
			PlayerPrefs.SetInt ("isFirst",1);	
		}
		else
		{
			isOpenName = false;
			ShowList();
		}
	}
	
	/// <summary>
	/// Rebuilds the mode's list by copying entries above the new score, inserting
	/// 'playerName,totalScore|', then copying the rest, capped at ten. Example with player name P:
	/// stored 'A,50|B,30|' (count 2) and a score of 40 gives 'A,50|P,40|B,30|' with saveRank 2; a
	/// score of 10 beats nothing in the loop and is appended after it, giving saveRank 3.
	/// </summary>
	public void ShowList () 
	{
		string scoreString = string.Empty;


		waitMsg.active = false;
		
		if(GameInfo.gameMode == GameInfo.GameModes.quickPlay)
		{
			string[] tempScore = PlayerPrefsX.GetStringArray("QuickScore",'|');
			// With no stored list, the score becomes the only entry and the mode's best.
			if(tempScore.Length == 0)
			{
				scoreString = GameInfo.playerName + ',' + GameInfo.totalScore.ToString() + '|';
				saveRank = 1;
				GameInfo.bestQuickPoint = GameInfo.totalScore;
			}
			else
			{
				int count = tempScore.Length-1;
				
				// The best score only rises; a tie also writes it.
				if(GameInfo.totalScore >= GameInfo.bestQuickPoint)
				{
					GameInfo.bestQuickPoint = GameInfo.totalScore;
				}
				
				// Only the first ten stored entries are considered.
				if(count >= 10)
				{
					count = 10;
				}
				
				for (int i = 0; i < count; i++) 
				{
					string[] splitScore = tempScore[i].Split(',');
					// Using >= puts the new score above an equal stored score. Once isList is
					// false, later iterations add nothing, because the inner loop has already
					// copied the remaining entries.
					if(GameInfo.totalScore >= int.Parse(splitScore[1]) && isList)
					{
						isList = false;
						scoreString += GameInfo.playerName + ',' + GameInfo.totalScore.ToString()+'|';
						saveRank = i+1;
						
						for (int k = i; k < count; k++) 
						{
							// Index 9 is the tenth entry, and skipping it when the list is full
							// drops the lowest so the result stays at ten. Inserting at index 3 of
							// ten copies entries 3 to 8, giving 3 + 1 + 6 = 10.
							if(k != 9)
							{
								scoreString += tempScore[k]+'|';
							}
						}
					}
					else
					{
						if(isList)
						{
							scoreString += tempScore[i] + '|';	
						}
					}
				}
				
				if(isList)
				{
					// A full list that the score did not beat is written back unchanged, and
					// saveRank stays 0.
					if(count != 10)
					{
						scoreString += GameInfo.playerName + ','+ GameInfo.totalScore.ToString() +'|';
						saveRank = count+1;
					}
				}
			}
			
			if(GameInfo.gameCenter)
			{
				GameCenterBinding.reportScore(GameInfo.totalScore, "QuickPlay");
			}
		}
		else 
		{
			string[] tempScore = PlayerPrefsX.GetStringArray("ArcadeScore",'|');
			if(tempScore.Length == 0)
			{
				scoreString = GameInfo.playerName + ',' + GameInfo.totalScore.ToString() + '|';
				saveRank = 1;
				GameInfo.bestArcadePoint = GameInfo.totalScore;
			}
			else
			{	
				// Same merge as Quick Play, on the Arcade list and the Arcade best score.
				int count = tempScore.Length-1;
				
				if(GameInfo.totalScore >= GameInfo.bestArcadePoint)
				{
					GameInfo.bestArcadePoint = GameInfo.totalScore;
				}
				
				if(count >= 10)
				{
					count = 10;
				}
				
				for (int i = 0; i < count; i++) 
				{
					string[] splitScore = tempScore[i].Split(',');
					if(GameInfo.totalScore >= int.Parse(splitScore[1]) && isList)
					{
						isList = false;
						scoreString += GameInfo.playerName + ',' + GameInfo.totalScore.ToString()+'|';
						saveRank = i+1;
						
						for (int k = i; k < count; k++) 
						{
							if(k != 9)
							{
								scoreString += tempScore[k]+'|';
							}
						}
					}
					else
					{
						if(isList)
						{
							scoreString += tempScore[i] + '|';	
						}
					}
				}
				
				if(isList)
				{
					if(count != 10)
					{
						scoreString += GameInfo.playerName + ','+ GameInfo.totalScore.ToString() +'|';
						saveRank = count+1;
					}
				}
			}
			
			if(GameInfo.gameCenter)
			{
				GameCenterBinding.reportScore(GameInfo.totalScore, "Arcade");
			}
		}
		
		// Saves the game data, then passes the rebuilt list to PlayerPrefsX.SetScoreData.
		PlayerPrefsX.SetGameData();
		PlayerPrefsX.SetScoreData(scoreString);
	}
	
	void OnDestroy()
	{
		// Removing a null delegate, as happens when Game Center was off, leaves the event
		// unchanged.
		GameCenterManager.categoriesLoaded -= categoriesLoaded;
	}
	
	/// <summary>
	/// Turns on the bubbles object and passes gubun to its BubbleControl; the cast yields null, and
	/// the call throws, if that component is missing.
	/// </summary>
	public void MenuClickEffect(int gubun)
	{
		bubbles.active = true;
		(bubbles.GetComponent(typeof(BubbleControl)) as BubbleControl).bubbleTexSetting(gubun);
	}
	
	void OnGUI()
	{
		GUI.skin = _skin;
		// yv is the top of the first row, 52 units down in the 320-high layout, and each row adds
		// 20*_rateY; at _rateY 2, rows start at 104, 144, 184 and so on.
		float yv = 52  * _rateY;
		
		// Runs only once after the keyboard closes, because isShowList goes false and later GUI
		// passes skip this block.
		if(isOpenName && keyboard.done && isShowList)
		{
			isShowList = false;
			waitMsg.active = true;
			
			// A null keyboard text falls back to the device name from iPhoneSettings.
			if(keyboard.text == null)
			{
				GameInfo.playerName = iPhoneSettings.name;
			}
			else
			{
				GameInfo.playerName = keyboard.text;
			}
			// Commas and bars separate the saved fields, so they are left out of the name.
			GameInfo.playerName = GameInfo.playerName.Replace(",", "").Replace("|", "");
			
			ShowList();
		}
		
		if(GameInfo.gameMode == GameInfo.GameModes.quickPlay)
		{
			string[] tempScore = PlayerPrefsX.GetStringArray("QuickScore",'|');
			// The list is read back from PlayerPrefsX on every GUI pass, so it shows whatever was
			// last saved.
			for (int i = 0; i < tempScore.Length-1; i++) 
			{
				string[] splitScore = tempScore[i].Split(',');	
				// saveRank-1 is the new entry's row index; with saveRank 0, no row matches.
				if(i == saveRank-1)
				{
					// Screens wider than 480 use the skin's 'Double' style, and smaller ones use
					// the default label style.
					if(Screen.width > _defaultWidth)
					{
						// X positions and widths scale with _rateX, while label heights stay at a
						// fixed 20.
						GUI.Label(new Rect (210*_rateX,yv,20*_rateX, 20),(i+1).ToString() , "Double");
						GUI.Label(new Rect (235*_rateX,yv,100*_rateX, 20), splitScore[0] , "Double");
						// The score's x moves left as its digit count grows, from 365 for one
						// digit to 352 for five; a score with six or more digits gets no label.
						if(splitScore[1].Length == 1)
						{
							GUI.Label(new Rect (365*_rateX,yv,30*_rateX, 20),  splitScore[1] , "Double");
						}
						else if(splitScore[1].Length == 2)
						{
							GUI.Label(new Rect (362*_rateX,yv,30*_rateX, 20),  splitScore[1]  , "Double");
						}
						else if(splitScore[1].Length == 3)
						{
							GUI.Label(new Rect (359*_rateX,yv,30*_rateX, 20),  splitScore[1]  , "Double");
						}
						else if(splitScore[1].Length == 4)
						{
							GUI.Label(new Rect (355*_rateX,yv,30*_rateX, 20),  splitScore[1]  , "Double");
						}
						else if(splitScore[1].Length == 5)
						{
							GUI.Label(new Rect (352*_rateX,yv,30*_rateX, 20),  splitScore[1]  , "Double");
						}
					}
					else
					{
						GUI.Label(new Rect (210*_rateX,yv,20*_rateX, 20),(i+1).ToString());
						GUI.Label(new Rect (235*_rateX,yv,100*_rateX, 20), splitScore[0]);
						
						if(splitScore[1].Length == 1)
						{
							GUI.Label(new Rect (365*_rateX,yv,30*_rateX, 20),  splitScore[1]);
						}
						else if(splitScore[1].Length == 2)
						{
							GUI.Label(new Rect (362*_rateX,yv,30*_rateX, 20),  splitScore[1]);
						}
						else if(splitScore[1].Length == 3)
						{
							GUI.Label(new Rect (359*_rateX,yv,30*_rateX, 20),  splitScore[1]);
						}
						else if(splitScore[1].Length == 4)
						{
							GUI.Label(new Rect (355*_rateX,yv,30*_rateX, 20),  splitScore[1]);
						}
						else if(splitScore[1].Length == 5)
						{
							GUI.Label(new Rect (352*_rateX,yv,30*_rateX, 20),  splitScore[1]);
						}
					}
				}
				else
				{
					if(Screen.width > _defaultWidth)
					{
						GUI.Label(new Rect (210*_rateX,yv,20*_rateX, 20),(i+1).ToString() , "Double");
						GUI.Label(new Rect (235*_rateX,yv,100*_rateX, 20), splitScore[0] , "Double");
						if(splitScore[1].Length == 1)
						{
							GUI.Label(new Rect (365*_rateX,yv,30*_rateX, 20),  splitScore[1] , "Double");
						}
						else if(splitScore[1].Length == 2)
						{
							GUI.Label(new Rect (362*_rateX,yv,30*_rateX, 20),  splitScore[1]  , "Double");
						}
						else if(splitScore[1].Length == 3)
						{
							GUI.Label(new Rect (359*_rateX,yv,30*_rateX, 20),  splitScore[1]  , "Double");
						}
						else if(splitScore[1].Length == 4)
						{
							GUI.Label(new Rect (355*_rateX,yv,30*_rateX, 20),  splitScore[1]  , "Double");
						}
						else if(splitScore[1].Length == 5)
						{
							GUI.Label(new Rect (352*_rateX,yv,30*_rateX, 20),  splitScore[1]  , "Double");
						}
					}
					else
					{
						GUI.Label(new Rect (210*_rateX,yv,20*_rateX, 20),(i+1).ToString());
						GUI.Label(new Rect (235*_rateX,yv,100*_rateX, 20), splitScore[0]);
						
						if(splitScore[1].Length == 1)
						{
							GUI.Label(new Rect (365*_rateX,yv,30*_rateX, 20),  splitScore[1]);
						}
						else if(splitScore[1].Length == 2)
						{
							GUI.Label(new Rect (362*_rateX,yv,30*_rateX, 20),  splitScore[1]);
						}
						else if(splitScore[1].Length == 3)
						{
							GUI.Label(new Rect (359*_rateX,yv,30*_rateX, 20),  splitScore[1]);
						}
						else if(splitScore[1].Length == 4)
						{
							GUI.Label(new Rect (355*_rateX,yv,30*_rateX, 20),  splitScore[1]);
						}
						else if(splitScore[1].Length == 5)
						{
							GUI.Label(new Rect (352*_rateX,yv,30*_rateX, 20),  splitScore[1]);
						}
					}
				}
				
				yv += 20*_rateY;
			}
			
			if(GameInfo.gameCenter)
			{
				GameCenterBinding.reportScore(GameInfo.totalScore, "QuickPlay");
			}
		}
		else if(GameInfo.gameMode == GameInfo.GameModes.arcade)
		{
			string[] tempScore = PlayerPrefsX.GetStringArray("ArcadeScore",'|');
			// Arcade rows are drawn the same way from the Arcade list.
			for (int i = 0; i < tempScore.Length-1; i++) 
			{
				string[] splitScore = tempScore[i].Split(',');	
				if(i == saveRank-1)
				{
					if(Screen.width > _defaultWidth)
					{
						GUI.Label(new Rect (210*_rateX,yv,20*_rateX, 20),(i+1).ToString() , "Double");
						GUI.Label(new Rect (235*_rateX,yv,100*_rateX, 20), splitScore[0] , "Double");
						if(splitScore[1].Length == 1)
						{
							GUI.Label(new Rect (365*_rateX,yv,30*_rateX, 20),  splitScore[1] , "Double");
						}
						else if(splitScore[1].Length == 2)
						{
							GUI.Label(new Rect (362*_rateX,yv,30*_rateX, 20),  splitScore[1]  , "Double");
						}
						else if(splitScore[1].Length == 3)
						{
							GUI.Label(new Rect (359*_rateX,yv,30*_rateX, 20),  splitScore[1]  , "Double");
						}
						else if(splitScore[1].Length == 4)
						{
							GUI.Label(new Rect (355*_rateX,yv,30*_rateX, 20),  splitScore[1]  , "Double");
						}
						else if(splitScore[1].Length == 5)
						{
							GUI.Label(new Rect (352*_rateX,yv,30*_rateX, 20),  splitScore[1]  , "Double");
						}
					}
					else
					{
						GUI.Label(new Rect (210*_rateX,yv,20*_rateX, 20),(i+1).ToString());
						GUI.Label(new Rect (235*_rateX,yv,100*_rateX, 20), splitScore[0]);
						
						if(splitScore[1].Length == 1)
						{
							GUI.Label(new Rect (365*_rateX,yv,30*_rateX, 20),  splitScore[1]);
						}
						else if(splitScore[1].Length == 2)
						{
							GUI.Label(new Rect (362*_rateX,yv,30*_rateX, 20),  splitScore[1]);
						}
						else if(splitScore[1].Length == 3)
						{
							GUI.Label(new Rect (359*_rateX,yv,30*_rateX, 20),  splitScore[1]);
						}
						else if(splitScore[1].Length == 4)
						{
							GUI.Label(new Rect (355*_rateX,yv,30*_rateX, 20),  splitScore[1]);
						}
						else if(splitScore[1].Length == 5)
						{
							GUI.Label(new Rect (352*_rateX,yv,30*_rateX, 20),  splitScore[1]);
						}
					}
				}
				else
				{
					if(Screen.width > _defaultWidth)
					{
						GUI.Label(new Rect (210*_rateX,yv,20*_rateX, 20),(i+1).ToString() , "Double");
						GUI.Label(new Rect (235*_rateX,yv,100*_rateX, 20), splitScore[0] , "Double");
						if(splitScore[1].Length == 1)
						{
							GUI.Label(new Rect (365*_rateX,yv,30*_rateX, 20),  splitScore[1] , "Double");
						}
						else if(splitScore[1].Length == 2)
						{
							GUI.Label(new Rect (362*_rateX,yv,30*_rateX, 20),  splitScore[1]  , "Double");
						}
						else if(splitScore[1].Length == 3)
						{
							GUI.Label(new Rect (359*_rateX,yv,30*_rateX, 20),  splitScore[1]  , "Double");
						}
						else if(splitScore[1].Length == 4)
						{
							GUI.Label(new Rect (355*_rateX,yv,30*_rateX, 20),  splitScore[1]  , "Double");
						}
						else if(splitScore[1].Length == 5)
						{
							GUI.Label(new Rect (352*_rateX,yv,30*_rateX, 20),  splitScore[1]  , "Double");
						}
					}
					else
					{
						GUI.Label(new Rect (210*_rateX,yv,20*_rateX, 20),(i+1).ToString());
						GUI.Label(new Rect (235*_rateX,yv,100*_rateX, 20), splitScore[0]);
						
						if(splitScore[1].Length == 1)
						{
							GUI.Label(new Rect (365*_rateX,yv,30*_rateX, 20),  splitScore[1]);
						}
						else if(splitScore[1].Length == 2)
						{
							GUI.Label(new Rect (362*_rateX,yv,30*_rateX, 20),  splitScore[1]);
						}
						else if(splitScore[1].Length == 3)
						{
							GUI.Label(new Rect (359*_rateX,yv,30*_rateX, 20),  splitScore[1]);
						}
						else if(splitScore[1].Length == 4)
						{
							GUI.Label(new Rect (355*_rateX,yv,30*_rateX, 20),  splitScore[1]);
						}
						else if(splitScore[1].Length == 5)
						{
							GUI.Label(new Rect (352*_rateX,yv,30*_rateX, 20),  splitScore[1]);
						}
					}
				}
				
				yv += 20*_rateY;
			}
			
			if(GameInfo.gameCenter)
			{
				GameCenterBinding.reportScore(GameInfo.totalScore, "Arcade");
			}
		}
	}
}
