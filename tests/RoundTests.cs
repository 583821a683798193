using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
	static GameObject Seal { get { return GameObject.Find("Seal(Clone)"); } }
	static GameObject Iceberg { get { return GameObject.Find("Iceberg(Clone)"); } }
	static Texture Shown(string name) { return GameObject.Find(name).renderer.material.GetTexture("_MainTex"); }

	// 3, 2, 1, start, then play with the fish pool, score, clock and fish panel.
	[Fact]
	public void CountdownLeadsIntoPlay()
	{
		using Game g = new Game();
		g.Round(play: false).Run("wait 1.9");
		Assert.Equal(GameInfo.GameStates.ready, GameInfo.gameState);
		Assert.Equal("count3", Shown("StartCount(Clone)").name);
		g.Run("wait 1");
		Assert.Equal("count2", Shown("StartCount(Clone)").name);
		Assert.True(Game.Find<FishObjectPool>("_GameEngine").enabled);
		g.Run("wait 1");
		Assert.Equal("count1", Shown("StartCount(Clone)").name);
		g.Run("wait 1");
		Assert.Equal("start", Shown("StartCount(Clone)").name);
		Assert.False(GameObject.Find("Score"));
		g.Run("wait 1.1");
		Assert.Equal(GameInfo.GameStates.play, GameInfo.gameState);
		Assert.False(GameObject.Find("StartCount(Clone)"));
		Assert.True(Game.Find<FishControl>("_GameEngine").enabled);
		Assert.Equal("0", Game.Find<TextMesh>("Score").text);
		Assert.Equal("60", Game.Find<TextMesh>("Timer").text);
		Assert.True(GameObject.Find("FishPanel") && GameObject.Find("FishClock"));
	}

	// Fish leap on their timers from the pool, decoys before gold and puffer, the puffer hangs
	// puffed; landed fish go back to the pool, so a round left alone still launches fish after 60 s.
	[Fact]
	public void FishLeapOnTheirTimers()
	{
		using Game g = new Game();
		g.Round(quick: false);
		var seen = new List<string>();
		bool puffed = false, unpuffed = false;
		for (int i = 0; i < 3000; i++)
		{
			g.Run("wait 0.02");
			foreach (string name in new[] { "GreenFish(Clone)", "BlueFish(Clone)", "FakeGold(Clone)", "GoldFish(Clone)", "FakePuffer(Clone)", "PufferFish(Clone)" })
				if (GameObject.Find(name) && !seen.Contains(name)) seen.Add(name);
			unpuffed |= puffed && !SealControl.isPuff;
			puffed |= SealControl.isPuff;
			Assert.InRange(FishObjectPool.fishCount, 0, 11);
		}
		Assert.Equal(new[] { "GreenFish(Clone)", "BlueFish(Clone)", "FakeGold(Clone)", "GoldFish(Clone)", "FakePuffer(Clone)", "PufferFish(Clone)" }, seen);
		Assert.True(unpuffed);
		Assert.True(g.Launches(500) > 0);
	}

	// The accelerometer tilts the iceberg at the tilt setting, and the seal slides that way.
	[Fact]
	public void TiltingTiltsTheIcebergAndTheSealSlides()
	{
		using Game g = new Game();
		g.Round().Run("tilt 0.5", "wait 2");
		Assert.Equal(346.5f, Iceberg.transform.localEulerAngles.z, 2);
		Assert.Equal(1, SealControl.sealRotation);
		Assert.InRange(Seal.transform.position.x, 0.5f, 1.5f);
		g.Run("tilt 0.05", "wait 1");
		Assert.InRange(Iceberg.transform.localEulerAngles.z, 359, 360);
	}

	// With --keys, A and F tilt the iceberg.
	[Fact]
	public void KeysTiltTheIceberg()
	{
		using Game g = new Game(keys: true);
		g.Round().Run("hold F 1");
		Assert.Equal(11, Iceberg.transform.localEulerAngles.z, 1);
		Assert.Equal(2, SealControl.sealRotation);
		g.Run("hold A 0.5");
		Assert.Equal(349, Iceberg.transform.localEulerAngles.z, 1);
		Assert.Equal(1, SealControl.sealRotation);
	}

	// A puffer caught before it puffs scores 10 and adds 10 s to the clock.
	[Fact]
	public void CaughtPufferScoresTenAndAddsTenSeconds()
	{
		using Game g = new Game();
		g.Round().Run("wait 12.7", "tilt 0.5", "wait 3.9");
		CountDownTimer timer = Game.Find<CountDownTimer>("Timer");
		float before = timer.timeLeft;
		Assert.Equal(0, GameInfo.totalScore);
		g.Run("wait 0.3");
		Assert.Equal(1, GameInfo.pufferScore);
		Assert.Equal(10, GameInfo.totalScore);
		Assert.Equal("10", Game.Find<TextMesh>("Score").text);
		Assert.Equal(before + 10 - 0.3f, timer.timeLeft, 1);
	}

	// A gold fish scores 5 and shows its points for its effect only; a puffed puffer makes
	// the seal dizzy instead.
	[Fact]
	public void GoldScoresFiveAndAPuffedPufferMakesTheSealDizzy()
	{
		using Game g = new Game();
		g.Round().Run("wait 3.9", "tilt 0.5");
		for (int i = 0; i < 225 && GameInfo.goldScore == 0; i++) g.Run("wait 0.02");
		Assert.Equal(1, GameInfo.goldScore);
		g.Run("wait 0.02");
		Assert.Contains("text GoldEffect(Clone): +5", g.Show());
		g.Run("wait 1");
		Assert.DoesNotContain("+5", g.Show());
		Assert.Equal("clapping", GameObject.Find("Pelican").animation.clip);

		using Game puffed = new Game();
		puffed.Round().Run("wait 14.3", "tilt 0.5", "wait 3.9", "tilt -0.5", "wait 1.6");
		Assert.True(GameObject.Find("DizzyStar(Clone)"));
		Assert.Equal(0, GameInfo.pufferScore);
	}

	// In arcade falling in ends the round.
	[Fact]
	public void FallingInEndsAnArcadeRound()
	{
		using Game g = new Game();
		g.Round(quick: false).Run("tilt 0.5", "wait 6");
		Assert.Equal(GameInfo.GameStates.play, GameInfo.gameState);
		g.Run("wait 1.5");
		Assert.Equal(GameInfo.GameStates.finish, GameInfo.gameState);
		Assert.True(GameObject.Find("FinishMessage(Clone)"));
	}

	// In quick play the seal sinks, jumps back onto the iceberg, the camera pans and returns.
	[Fact]
	public void FallingInQuickPlayPutsTheSealBack()
	{
		using Game g = new Game();
		g.Round().Run("tilt 0.5", "wait 7.5");
		Assert.True(Seal.transform.position.y < 3.6f);
		Assert.True(GameObject.Find("MainCamera").transform.position.x > 0.5f);
		g.Run("wait 3");
		Assert.Equal(5, Seal.transform.position.y, 1);
		Assert.InRange(Seal.transform.position.x, -2.2f, 2.2f);
		Assert.Equal(0, GameObject.Find("MainCamera").transform.position.x);
		Assert.Equal(GameInfo.GameStates.play, GameInfo.gameState);
	}

	// Finish message, the round's objects cleared after 3 s, then a touch opens the results.
	[Fact]
	public void RoundEndClearsAndATouchOpensTheResults()
	{
		using Game g = new Game();
		g.Round().Run("wait 60");
		Assert.Equal(GameInfo.GameStates.finish, GameInfo.gameState);
		Assert.True(GameObject.Find("FinishMessage(Clone)"));
		g.Run("tap 240 160");
		Assert.Equal(1, Application.loadedLevel);
		g.Run("wait 3");
		Assert.False(GameObject.Find("FinishMessage(Clone)") || Seal || Iceberg || GameObject.Find("Environment(Clone)"));
		Assert.False(GameObject.Find("Score"));
		g.Run("tap 240 160");
		Assert.Equal(2, Application.loadedLevel);
	}

	// Pause stops time; Resume; New game and Main menu ask; Settings saves.
	[Fact]
	public void PauseMenuChoices()
	{
		using Game g = new Game();
		g.Round().Run("tap 405 300");
		Assert.Equal(0, Time.timeScale);
		Assert.True(GameObject.Find("PauseMenu(Clone)"));
		g.Run("tap 240 256");
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameObject.Find("PauseMenu(Clone)"));
		g.Run("tap 405 300", "tap 240 214", "wait 0.1");
		Assert.True(GameObject.Find("PopUpNewGame(Clone)"));
		Assert.False(GameObject.Find("PauseMenu(Clone)"));
		g.Run("tap 336 115", "wait 0.1", "tap 72 80", "wait 0.1", "drag 270 245 240 245", "tap 72 70", "wait 0.1");
		Assert.Equal(0.25f, GameInfo.bgVolume);
		Assert.Contains("|0.25|", File.ReadAllText(g.Prefs));
		g.Run("tap 240 173", "wait 0.1", "tap 144 115", "wait 0.5");
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(GameObject.Find("MainMenu(Clone)"));
	}

	// New game, Yes, goes into a new round of the same mode.
	[Fact]
	public void PauseNewGameStartsAgain()
	{
		using Game g = new Game();
		g.Round(quick: false).Run("tap 405 300", "tap 240 214", "wait 0.1", "tap 144 115", "wait 0.8");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(GameInfo.GameModes.arcade, GameInfo.gameMode);
		Assert.Equal(GameInfo.GameStates.ready, GameInfo.gameState);
		Assert.Equal(1, Time.timeScale);
	}

	// The sound button mutes and unmutes all sound and swaps its icon.
	[Fact]
	public void SoundButtonMutesAndUnmutes()
	{
		using Game g = new Game();
		g.Round().Run("tap 455 300");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("audioOff", Game.Find<GUITexture>("AudioOnOff").texture.name);
		g.Run("tap 455 300");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("audioOn", Game.Find<GUITexture>("AudioOnOff").texture.name);
	}

	// Each phase plays its music, and effects play, at the saved volumes.
	[Fact]
	public void MusicAndEffectsPlayAtTheSavedVolumes()
	{
		using Game g = new Game(prefs: "{\"GameData\":\"Name|0|0|0.75|0.25|2.5\"}");
		g.Round(play: false);
		AudioSource[] sources = GameObject.Find("_GameEngine").comps.OfType<AudioSource>().ToArray();
		Assert.Equal(("readyMusic", 0.25f), (sources[0].clip.name, sources[0].volume));
		g.Run("wait 6.2");
		Assert.Equal("playMusic", sources[0].clip.name);
		Assert.Contains(sources[1].played, p => p.Key.name == "effect0" && p.Value == 0.75f);
		Assert.Contains(sources[1].played, p => p.Key.name == "effect1");
		g.Run("wait 60");
		Assert.Equal("finishMusic", sources[0].clip.name);
		g.Run("wait 3");
		Assert.False(sources[0].isPlaying);
	}

	// Scenery scrolls, cycles, rocks and passes by.
	[Fact]
	public void SceneryMoves()
	{
		using Game g = new Game();
		g.Round(quick: false);
		Transform sky = GameObject.Find("Sky").transform, background = GameObject.Find("Background").transform;
		float buoy = GameObject.Find("Buoy").transform.localEulerAngles.z;
		g.Run("wait 11.5");
		Assert.True(sky.position.x < -4 && background.position.x < -2);
		Assert.NotEqual(buoy, GameObject.Find("Buoy").transform.localEulerAngles.z);
		Assert.True(GameObject.Find("Pelican(Clone)") && GameObject.Find("Cruise(Clone)"));
		g.Run("wait 10");
		Assert.Equal("arcadeSky2", Shown("Sky1").name);
		Assert.NotNull(GameObject.Find("Sea").renderer.material.values["_MainTex offset"]);
	}
}
