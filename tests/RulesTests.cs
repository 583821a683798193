/*
 * Checks single game rules one at a time: each test builds a fresh Game, which resets the statics
 * and the prefs file, sets GameInfo fields or component state directly, then steps frames and
 * reads the prefs file, the drawn labels or the statics back. Results tests set the mode and total
 * before loading scene 2, because the results page reads them when it loads.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests
{
	/// <summary>
	/// A full table of ten, 100 down to 10, so 55 pushes A,10 off the end and 5 enters nowhere.
	/// </summary>
	const string Ten = "J,100|I,90|H,80|G,70|F,60|E,50|D,40|C,30|B,20|A,10|";

	// ScoreListControl.ShowList: insertion and trimming of the top ten, drawn as saved.
	[Theory]
	[InlineData("", 5, "Zed,5|")]
	[InlineData("A,50|B,30|C,20|", 40, "A,50|Zed,40|B,30|C,20|")]
	[InlineData("A,50|B,40|", 40, "A,50|Zed,40|B,40|")]
	[InlineData("A,50|", 10, "A,50|Zed,10|")]
	[InlineData(Ten, 55, "J,100|I,90|H,80|G,70|F,60|Zed,55|E,50|D,40|C,30|B,20|")]
	[InlineData(Ten, 5, Ten)]
	public void TopTenInsertion(string stored, int total, string expected)
	{
		// An empty stored table leaves the ArcadeScore key out entirely, so the missing-key case
		// is run too; GameData supplies the name Zed and a best arcade score of 0.
		string prefs = "{\"isFirst\":\"1\",\"GameData\":\"Zed|0|0|0.5|0.5|2.5\"" + (stored == "" ? "" : ",\"ArcadeScore\":\"" + stored + "\"") + "}";
		using Game g = new Game(prefs: prefs);
		GameInfo.gameMode = GameInfo.GameModes.arcade;
		GameInfo.totalScore = total;
		Application.LoadLevel(2);
		g.Run("wait 0.1");
		Assert.Contains("\"ArcadeScore\":\"" + expected + "\"", File.ReadAllText(g.Prefs));
		// Each shown line reads "  label X at (...)"; the 8-character prefix and the position are
		// cut away, leaving X.
		string[] labels = g.Show().Split('\n').Where(l => l.StartsWith("  label ")).Select(l => l.Substring(8, l.IndexOf(" at (") - 8)).ToArray();
		// Labels come three to a row; the first of each is skipped and the other two rebuild the
		// saved name,score| form, so the drawn table must match the saved one.
		Assert.Equal(expected, string.Concat(labels.Chunk(3).Select(row => row[1] + "," + row[2] + "|")));
		// The best starts at 0, so even 5, which misses the full table, becomes the new best.
		Assert.Equal(total, GameInfo.bestArcadePoint);
	}

	// PlayerPrefsX: the game data and string arrays come back as saved, the scores under the mode's key.
	[Fact]
	public void SavedDataRoundTrip()
	{
		using Game g = new Game();
		GameInfo.playerName = "Bo"; GameInfo.bestQuickPoint = 12; GameInfo.bestArcadePoint = 345;
		GameInfo.fxVolume = 0.75f; GameInfo.bgVolume = 0.25f; GameInfo.tiltValue = 3.5f;
		// Save, overwrite every field, then load: the assert only passes if loading restores each
		// of the six fields.
		PlayerPrefsX.SetGameData();
		GameInfo.playerName = "x"; GameInfo.bestQuickPoint = GameInfo.bestArcadePoint = 0;
		GameInfo.fxVolume = GameInfo.bgVolume = GameInfo.tiltValue = 0;
		PlayerPrefsX.GetGameData();
		Assert.Equal(("Bo", 12, 345, 0.75f, 0.25f, 3.5f), (GameInfo.playerName, GameInfo.bestQuickPoint, GameInfo.bestArcadePoint, GameInfo.fxVolume, GameInfo.bgVolume, GameInfo.tiltValue));
		Assert.True(PlayerPrefsX.SetStringArray("Lines", new[] { "a", "b" }));
		Assert.Equal(new[] { "a", "b" }, PlayerPrefsX.GetStringArray("Lines"));
		Assert.Empty(PlayerPrefsX.GetStringArray("Missing", '|'));
		GameInfo.gameMode = GameInfo.GameModes.quickPlay;
		// In quick play the table goes under QuickScore and the arcade key stays unset.
		PlayerPrefsX.SetScoreData("Bo,12|");
		Assert.Equal("Bo,12|", PlayerPrefs.GetString("QuickScore"));
		Assert.False(PlayerPrefs.HasKey("ArcadeScore"));
		PlayerPrefsX.ClearAllData();
		Assert.Equal("{}", File.ReadAllText(g.Prefs));
	}

	// SliderControl: 30 pixels a step; steps 1 to 5 give the five values, and 0 and 6 fold into the ends.
	[Fact]
	public void SliderStepsAndValues()
	{
		using Game g = new Game();
		g.Run("wait 0.1", "tap 240 165", "wait 0.1");
		SliderControl tilt = Game.Find<SliderControl>("Tilt_Slider");
		GUITexture widget = Game.Find<GUITexture>("Tilt_Slider");
		// The knob is 30 pixels wide and starts at left 255, so x = left + 15 grabs its middle;
		// dragging 270 to 210 moves two steps, to 195 and 1.5.
		float x = 270;
		foreach (var (to, value, left) in new[] { (210, 1.5f, 195f), (240, 2f, 225f), (300, 3f, 285f), (330, 3.5f, 315f), (360, 3.5f, 315f), (180, 1.5f, 195f) })
		{
			g.Run($"drag {x} 165 {to} 165");
			Assert.Equal(value, tilt.tempSaveVal);
			Assert.Equal(left, widget.pixelInset.x);
			x = widget.pixelInset.x + 15;
		}
		// Three steps past either end clamps: background volume to 0, effects volume to 1.
		g.Run("drag 270 245 180 245", "drag 270 205 360 205");
		Assert.Equal(0f, Game.Find<SliderControl>("BG_Slider").tempSaveVal);
		Assert.Equal(1f, GameInfo.fxVolume);
	}

	// FishObjectPool: a landed fish is reused, a second return is refused, and no fish leaps past the limit.
	[Fact]
	public void FishPoolReuseAndLimit()
	{
		using Game g = new Game();
		g.Round();
		FishObjectPool pool = Game.Find<FishObjectPool>("_GameEngine");
		int live = FishObjectPool.fishCount;
		GameObject fish = pool.SpawnGreenFish(0);
		Assert.Equal(live + 1, FishObjectPool.fishCount);
		// The first return succeeds and deactivates the fish; the second is refused and leaves the
		// count alone.
		Assert.True(pool.UnspawnGreenFish(fish));
		Assert.False(fish.active);
		Assert.False(pool.UnspawnGreenFish(fish));
		Assert.Equal(live, FishObjectPool.fishCount);
		Assert.Same(fish, pool.SpawnGreenFish(1));
		Assert.True(fish.active);
		Assert.Equal(-3.55f, fish.transform.position.x);

		// With the count forced above the limit, nothing leaps in 250 frames; at 10, launches
		// resume.
		FishObjectPool.fishCount = 20;
		Assert.Equal(0, g.Launches(250));
		FishObjectPool.fishCount = 10;
		Assert.True(g.Launches(115) > 0);
	}

	// PauseSoundControl: ready and play have paused states; other states stay, time stops either way.
	[Fact]
	public void PauseStates()
	{
		using Game g = new Game();
		g.Round(play: false).Run("tap 405 300");
		Assert.Equal((GameInfo.GameStates.readyPause, true, 0f), (GameInfo.gameState, GameInfo.isPause, Time.timeScale));
		g.Run("key escape");
		Assert.Equal((GameInfo.GameStates.ready, false, 1f), (GameInfo.gameState, GameInfo.isPause, Time.timeScale));
		g.Run("wait 6.2", "tap 405 300");
		Assert.Equal(GameInfo.GameStates.playPause, GameInfo.gameState);
		float left = Game.Find<CountDownTimer>("Timer").timeLeft;
		g.Run("wait 1");
		Assert.Equal(left, Game.Find<CountDownTimer>("Timer").timeLeft);
		g.Run("tap 240 256");
		Assert.Equal(GameInfo.GameStates.play, GameInfo.gameState);
		// Forced finish: pausing stops time but sets neither a paused state nor isPause.
		GameInfo.gameState = GameInfo.GameStates.finish;
		g.Run("tap 405 300");
		Assert.Equal((GameInfo.GameStates.finish, false, 0f), (GameInfo.gameState, GameInfo.isPause, Time.timeScale));
	}

	// SealControl: arcade grows harder one step per catch, at every 100 points.
	[Fact]
	public void ArcadeDifficultySteps()
	{
		using Game g = new Game();
		g.Round(quick: false);
		GameObject seal = GameObject.Find("Seal(Clone)");
		FishObjectPool pool = Game.Find<FishObjectPool>("_GameEngine");
		// Puts a green fish still at the seal's height, so it is caught on the next frame with the
		// given score beforehand.
		void Catch(int before)
		{
			GameInfo.totalScore = before;
			GameObject fish = pool.SpawnGreenFish(0);
			fish.transform.position = new Vector3(0, 4.6f, 0);
			fish.rigidbody.velocity = Vector3.zero;
			g.Run("wait 0.02");
		}
		Catch(98);
		Assert.Equal(0, GameInfo.gameDifficulty);
		// A catch from 99 reaches 100: step 1, and the seal scales to 1.1; from 450, only one more
		// step, to 2.
		Catch(99);
		Assert.Equal((1, 1.1f), (GameInfo.gameDifficulty, seal.transform.localScale.x));
		Catch(450);
		Assert.Equal(2, GameInfo.gameDifficulty);
		Catch(699);
		Assert.Equal(3, GameInfo.gameDifficulty);
	}

	// CountDownTimer: at zero the round ends once and the clock stays at zero.
	[Fact]
	public void QuickClockEnd()
	{
		using Game g = new Game();
		g.Round();
		CountDownTimer timer = Game.Find<CountDownTimer>("Timer");
		// After 0.4 s, 0.1 s is left and shows as 1; 0.2 s more reaches zero and ends the round.
		timer.timeLeft = 0.5f;
		g.Run("wait 0.4");
		Assert.Equal(GameInfo.GameStates.play, GameInfo.gameState);
		Assert.Equal("1", Game.Find<TextMesh>("Timer").text);
		g.Run("wait 0.2");
		Assert.Equal(GameInfo.GameStates.finish, GameInfo.gameState);
		Assert.Equal("0", Game.Find<TextMesh>("Timer").text);
		g.Run("wait 1");
		// A single finish message proves the end ran once, and the clock holds at 0 rather than
		// going negative.
		Assert.Single(Object.FindObjectsOfType(typeof(GUITexture)), t => ((GUITexture)t).gameObject.name == "FinishMessage(Clone)");
		Assert.Equal(0, timer.timeLeft);
	}
}
