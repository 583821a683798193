// Runs the game as the player does, from a fresh engine, fresh statics and its own prefs file.
using System;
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

	public Game(bool keys = false, int width = 480, int height = 320, string prefs = null)
	{
		if (prefs != null) File.WriteAllText(Prefs, prefs);
		else File.Delete(Prefs);
		foreach (Type t in typeof(GameInfo).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
				f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			t.TypeInitializer?.Invoke(null, null);
		}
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

	public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	public void Dispose() { File.Delete(Prefs); }
}
