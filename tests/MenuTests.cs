using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static bool Open(string name) { return GameObject.Find(name) != null; }

	// The main page opens each page, and each comes back.
	[Fact]
	public void MainPageOpensEachPageAndEachComesBack()
	{
		using Game g = new Game();
		g.Run("wait 0.1");
		foreach (var (tap, page) in new[] { ("tap 240 210", "GameChooseMenu(Clone)"), ("tap 240 165", "MainOptions(Clone)"), ("tap 240 120", "Record(Clone)"), ("tap 240 75", "Help(Clone)") })
		{
			g.Run(tap);
			Assert.True(Open(page));
			Assert.False(Open("MainMenu(Clone)"));
			g.Run(page == "Help(Clone)" ? "tap 450 295" : "tap 30 290");
			Assert.False(Open(page));
			Assert.True(Open("MainMenu(Clone)"));
		}
	}

	// The back key asks first; No and the back key close the question, Yes quits.
	[Fact]
	public void BackKeyAsksBeforeQuitting()
	{
		using Game g = new Game();
		g.Run("wait 0.1", "key escape", "wait 0.5");
		Assert.True(Open("ExitAreYouSure(Clone)"));
		g.Run("tap 295 25", "wait 0.5");
		Assert.False(Open("ExitAreYouSure(Clone)"));
		g.Run("key escape", "wait 0.5", "key escape", "wait 0.5");
		Assert.False(Open("ExitAreYouSure(Clone)"));
		Assert.DoesNotContain("quit", g.Output.ToString());
		g.Run("key escape", "wait 0.5", "tap 175 25");
		Assert.True(g.Player.Quit);
	}

	// Sliders move in steps; Default and Cancel; Save stores the values and the next start reads them.
	[Fact]
	public void OptionsAreSavedAndReadBackAtTheNextStart()
	{
		using Game g = new Game();
		g.Run("wait 0.1", "tap 240 165", "wait 0.1", "drag 270 245 330 245");
		GUITexture bg = Game.Find<GUITexture>("BG_Slider");
		Assert.Equal(315, bg.pixelInset.x);
		g.Run("tap 260 125", "wait 0.1");
		Assert.Equal(255, bg.pixelInset.x);
		g.Run("drag 270 245 330 245", "tap 380 125", "wait 0.1");
		Assert.Equal(255, bg.pixelInset.x);
		g.Run("drag 270 245 330 245", "drag 270 165 210 165", "tap 70 70", "wait 0.1");
		Assert.False(Open("MainOptions(Clone)"));

		using Game next = new Game(prefs: File.ReadAllText(g.Prefs));
		next.Run("wait 0.1");
		Assert.Equal(1f, GameInfo.bgVolume);
		Assert.Equal(1.5f, GameInfo.tiltValue);
		next.Run("tap 240 165", "wait 0.1");
		Assert.Equal(315, Game.Find<GUITexture>("BG_Slider").pixelInset.x);
		Assert.Equal(195, Game.Find<GUITexture>("Tilt_Slider").pixelInset.x);
	}

	// Both tables from the saved scores; the keyboard saves the name; Reset asks and clears all.
	[Fact]
	public void RecordsShowTablesSaveTheNameAndReset()
	{
		using Game g = new Game(prefs: "{\"QuickScore\":\"Ann,30|Bob,20|\",\"ArcadeScore\":\"Cid,7|\"}");
		g.Run("wait 0.1", "tap 240 120", "wait 0.1");
		string shown = g.Show();
		Assert.Contains("label Ann at (284, 91, 68, 18)", shown);
		Assert.Contains("label 20 at (357, 106, 30, 19)", shown);
		Assert.Contains("label Cid at (114, 91, 68, 19)", shown);
		g.Run("tap 240 275", "type Zed", "wait 0.1");
		Assert.Contains("Zed|", File.ReadAllText(g.Prefs));
		Assert.Equal("Zed", Game.Find<GUIText>("YourName").text);
		g.Run("tap 410 25", "wait 0.5", "tap 175 25", "wait 0.5");
		Assert.Equal("{}", File.ReadAllText(g.Prefs));
		Assert.Equal("Name", Game.Find<GUIText>("YourName").text);
		Assert.DoesNotContain("label", g.Show());
	}

	// Four help pages; left and right stop at the ends; close and the back key return.
	[Fact]
	public void HelpPagesStopAtTheEnds()
	{
		using Game g = new Game();
		g.Run("wait 0.1", "tap 240 75", "wait 0.1", "tap 20 160");
		GUITexture help = Game.Find<GUITexture>("Help(Clone)");
		Assert.Equal("help1", help.texture.name);
		g.Run("tap 460 160", "tap 460 160", "tap 460 160", "tap 460 160");
		Assert.Equal("help4", help.texture.name);
		g.Run("tap 20 160");
		Assert.Equal("help3", help.texture.name);
		g.Run("key escape", "wait 0.1");
		Assert.False(Open("Help(Clone)"));
		Assert.True(Open("MainMenu(Clone)"));
	}

	// Each link opens; Back and the back key close the page.
	[Fact]
	public void MoreGamesLinksOpenAndThePageCloses()
	{
		using Game g = new Game();
		g.Run("wait 0.1", "tap 420 25", "wait 0.1", "tap 80 210", "tap 400 210", "tap 80 120");
		string output = g.Output.ToString();
		Assert.Contains("open http://www.velvotia.com/", output);
		Assert.Contains("open https://market.android.com/details?id=com.lanbeto.eggfarm", output);
		Assert.Contains("open https://market.android.com/details?id=com.lanbeto.polyhd", output);
		g.Run("tap 30 290", "wait 0.1");
		Assert.False(Open("MoreGames(Clone)"));
		g.Run("tap 420 25", "wait 0.1", "key escape", "wait 0.1");
		Assert.False(Open("MoreGames(Clone)"));
		Assert.False(Open("ExitAreYouSure(Clone)"));
	}

	// Quick play or arcade shows Loading and opens scene 1 in that mode.
	[Theory]
	[InlineData("tap 130 160", GameInfo.GameModes.quickPlay)]
	[InlineData("tap 350 160", GameInfo.GameModes.arcade)]
	public void ChoosingAModeLoadsARoundOfIt(string tap, GameInfo.GameModes mode)
	{
		using Game g = new Game();
		g.Run("wait 0.1", "tap 240 210", tap);
		Assert.True(Open("Loading(Clone)"));
		g.Run("wait 0.2");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(mode, GameInfo.gameMode);
	}

	// Layouts for 480x320 rescale to the screen.
	[Fact]
	public void MenusRescaleToTheScreen()
	{
		using Game g = new Game(width: 960, height: 640);
		g.Run("wait 0.1");
		Assert.Equal(new Rect(0, 0, 960, 640), Game.Find<GUITexture>("MainMenu(Clone)").pixelInset);
		g.Run("tap 480 330", "wait 0.1");
		Assert.Equal(new Rect(510, 460, 60, 60), Game.Find<GUITexture>("BG_Slider").pixelInset);
		g.Run("drag 540 490 660 490");
		Assert.Equal(630, Game.Find<GUITexture>("BG_Slider").pixelInset.x);
	}
}
