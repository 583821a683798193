using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	// Job 1: the main page opens each page, and each comes back.
	[Fact]
	public void MainPageOpensEachPageAndEachComesBack()
	{
		using Game g = new Game();
		g.Run("wait 0.1");
		foreach (var (tap, page) in new[] { ("tap 240 210", "GameChooseMenu(Clone)"), ("tap 240 165", "MainOptions(Clone)"), ("tap 240 120", "Record(Clone)"), ("tap 240 75", "Help(Clone)") })
		{
			g.Run(tap);
			Assert.NotNull(GameObject.Find(page));
			Assert.Null(GameObject.Find("MainMenu(Clone)"));
			g.Run(page == "Help(Clone)" ? "tap 450 300" : "tap 30 290");
			Assert.Null(GameObject.Find(page));
			Assert.NotNull(GameObject.Find("MainMenu(Clone)"));
		}
	}
}
