using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultsTests
{
	const string Saved = "{\"isFirst\":\"1\",\"GameData\":\"Zed|30|0|0.5|0.5|2.5\",\"QuickScore\":\"Ann,30|Bob,10|\"}";

	static Game Results(string prefs, int total, GameInfo.GameModes mode = GameInfo.GameModes.quickPlay)
	{
		Game g = new Game(prefs: prefs);
		GameInfo.gameMode = mode;
		GameInfo.totalScore = total;
		Application.LoadLevel(2);
		return g.Run("wait 0.1");
	}

	// Count and points for each kind, and the total.
	[Fact]
	public void ResultsShowEachKindAndTheTotal()
	{
		using Game g = new Game();
		GameInfo.pufferScore = 1; GameInfo.goldScore = 2; GameInfo.blueScore = 3; GameInfo.greenScore = 4; GameInfo.totalScore = 30;
		Application.LoadLevel(2);
		g.Run("wait 0.1");
		Assert.Equal(new[] { "1 = 10", "2 = 10", "3 = 6", "4 = 4", "30" },
			new[] { "puffer_score", "gold_score", "blue_score", "green_score", "now_score" }.Select(n => Game.Find<GUIText>(n).text));
	}

	// The score goes into the mode's top ten, best first, and the table is drawn.
	[Fact]
	public void ScoreEntersTheTopTen()
	{
		using Game g = Results(Saved, 20);
		Assert.Contains("\"QuickScore\":\"Ann,30|Zed,20|Bob,10|\"", File.ReadAllText(g.Prefs));
		string shown = g.Show();
		Assert.Contains("label Ann at (235, 52, 100, 20)\n", shown);
		Assert.Contains("label Zed at (235, 72, 100, 20)\n", shown);
		Assert.Equal(30, GameInfo.bestQuickPoint);
	}

	// The first time, it asks a name first (commas and bars, the saved separators, are
	// left out); the best score is kept.
	[Fact]
	public void FirstTimeAsksTheName()
	{
		using Game g = Results(null, 40);
		Assert.Contains("keyboard open: Name", g.Output.ToString());
		g.Run("type K,i|m", "wait 0.1");
		string saved = File.ReadAllText(g.Prefs);
		Assert.Contains("\"QuickScore\":\"Kim,40|\"", saved);
		Assert.Contains("\"GameData\":\"Kim|40|", saved);
	}

	// To main, or Play again straight into a new round of the same mode.
	[Fact]
	public void AfterTheResultsToMainOrPlayAgain()
	{
		using (Game g = Results(Saved, 5))
		{
			g.Run("tap 80 25", "wait 1.3");
			Assert.Equal(0, Application.loadedLevel);
			Assert.True(GameObject.Find("MainMenu(Clone)"));
		}
		using (Game g = Results(Saved, 5, GameInfo.GameModes.arcade))
		{
			g.Run("tap 395 25", "wait 1.6");
			Assert.Equal(1, Application.loadedLevel);
			Assert.Equal(GameInfo.GameModes.arcade, GameInfo.gameMode);
			Assert.False(GameInfo.isStartNew);
		}
	}
}
