// Stand-in for the Apsalar analytics SDK: logs each event and keeps the list of events sent.
using System.Collections.Generic;
using UnityEngine;

public static class Apsalar
{
	public static readonly List<string> Events = new List<string>();

	public static void SendEvent(string name)
	{
		Events.Add(name);
		Debug.Log("Apsalar event: " + name);
	}
}
