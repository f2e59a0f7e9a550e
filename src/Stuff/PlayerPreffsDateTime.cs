/*
 * Stores a DateTime in PlayerPrefs as the string of its ToBinary value and reads it back; with the
 * override flag, the value read, or the default, is written back.
 */
using System;
using UnityEngine;

//Save and load time:
namespace Stuff
{
	public class PlayerPreffsDateTime
	{
		public static void SetDateTime(string key, DateTime date)
		{
			PlayerPrefs.SetString(key, date.ToBinary().ToString());
		}
		
		public static DateTime GetDateTime(string key, DateTime defaultValue, bool ovverdriveValue = false)
		{
			DateTime time = DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString(key, defaultValue.ToBinary().ToString())));
			if(ovverdriveValue)
			{
				SetDateTime(key, time);
			}
			return time;
		}
	}
}
