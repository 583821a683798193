// Runs the game as the player does, from a fresh engine, fresh statics and its own prefs file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game : IDisposable
{
	public readonly StringWriter Output = new StringWriter();
	public readonly string Prefs = Path.GetTempFileName();
	public Player Player;
	/// <summary>The game's static fields as they stand before any test has run.</summary>
	static readonly Dictionary<FieldInfo, object> Statics = typeof(GameInfo).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly && !f.DeclaringType.ContainsGenericParameters).ToDictionary(f => f, f => f.GetValue(null));

	public Game(bool keys = false, int width = 480, int height = 320, string prefs = null)
	{
		if (prefs != null) File.WriteAllText(Prefs, prefs);
		else File.Delete(Prefs);
		foreach (var f in Statics) f.Key.SetValue(null, f.Value);
		Player = new Player(Output, Prefs, width, height, keys);
	}

	public Game Run(params string[] commands)
	{
		foreach (string c in commands) Player.Run(c);
		return this;
	}

	public string Show()
	{
		Output.GetStringBuilder().Clear();
		Player.Run("show");
		return Output.ToString();
	}

	/// <summary>From the main page into a round of quick play or arcade, at the start of play.</summary>
	public Game Round(bool quick = true, bool play = true)
	{
		Run("wait 0.1", "tap 240 210", quick ? "tap 130 160" : "tap 350 160", "wait 0.3");
		return play ? Run("wait 6.2") : this;
	}

	/// <summary>Runs the frames and counts those in which a fish leapt from the pool.</summary>
	public int Launches(int frames)
	{
		int launches = 0;
		for (int i = 0; i < frames; i++)
		{
			int live = FishObjectPool.fishCount;
			Run("wait 0.02");
			if (FishObjectPool.fishCount > live) launches++;
		}
		return launches;
	}

	public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	public void Dispose() { File.Delete(Prefs); }
}
