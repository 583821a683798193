/*
 * Static helpers that store settings and scores in PlayerPrefs as separator-joined strings and
 * read them back into GameInfo. GetGameData and SetGameData share one layout under "GameData":
 * name, best quick score, best arcade score, effects volume, background volume and tilt, joined by
 * '|'.
 */
using UnityEngine;
using System;

public class PlayerPrefsX : MonoBehaviour {
		
	public static void GetGameData ()
	{
		// A missing key yields an empty array, so GameInfo keeps its current values on a first
		// run.
		string[] data = GetStringArray ("GameData",'|');
		if (data.Length != 0) {
			GameInfo.playerName = data[0];
			GameInfo.bestQuickPoint = Int32.Parse(data[1]);
			GameInfo.bestArcadePoint = Int32.Parse(data[2]);
			GameInfo.fxVolume = float.Parse(data[3]);
			GameInfo.bgVolume = float.Parse(data[4]);
			GameInfo.tiltValue = float.Parse(data[5]);
		}

	}
	
	public static void SetGameData ()
	{
		// The order here must match the indexes read in GetGameData, and no field may itself
		// contain '|'.
		string[] _tmpString = new string[6];
		_tmpString[0] = GameInfo.playerName;
		_tmpString[1] = GameInfo.bestQuickPoint.ToString();
		_tmpString[2] = GameInfo.bestArcadePoint.ToString();
		_tmpString[3] = GameInfo.fxVolume.ToString();
		_tmpString[4] = GameInfo.bgVolume.ToString();
		_tmpString[5] = GameInfo.tiltValue.ToString();
		SetStringArray ("GameData", _tmpString, '|');
	}
	
	public static void SetScoreData (string _data)
	{
		// A one-element array joins to the string itself, so the key holds _data unchanged.
		string[] _tempString = new string[1];
		_tempString[0] = _data;

		if (GameInfo.gameMode == GameInfo.GameModes.quickPlay) {
			SetStringArray ("QuickScore",_tempString);
		} else {
			SetStringArray ("ArcadeScore",_tempString);
		}
		
	}

	public static void ClearAllData ()
	{
		PlayerPrefs.DeleteAll();
	}
	
	public static void ClearKeyData (string str)
	{
		PlayerPrefs.DeleteKey(str);
	}
	
	public static string[] GetStringArray(string key, char separator)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return PlayerPrefs.GetString(key).Split(separator);
		}
		else
		{
			return new string[0];
		}
	}
	
	public static string[] GetStringArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return PlayerPrefs.GetString(key).Split('\n');
		}
		else
		{
			return new string[0];
		}
	}
	
	public static bool SetStringArray(string key, string[] stringArray)
	{
		if (!SetStringArray(key, stringArray, '\n'))
		{
			return false;
		}
		return true;
	}
	
	public static bool SetStringArray(string key, string[] stringArray, char separator)
	{
		// Any exception from building or storing the string becomes a false result instead of
		// propagating, including the one String.Join raises for a null array.
		try
		{
			PlayerPrefs.SetString(key, String.Join(separator.ToString(), stringArray));
		}
		catch (Exception)
		{
			return false;
		}
		return true;
	}
}
