/*
 * Writes text to the standard console output whenever the static showLog switch is on.
 */
using UnityEngine;
using System;

public class debugLogALTEZA : MonoBehaviour {

	private static	bool showLog =  true;
	
	public static void Log(string s_logText)
	{
		if(showLog)
		{
			Console.WriteLine(s_logText);
		}
	}
}
