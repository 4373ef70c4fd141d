// Stand-in for the Etcetera store review prompt plug-in: logs the prompt's title and text.
using UnityEngine;

public static class EtceteraAndroid
{
	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
	{
		Debug.Log("Review prompt: " + title + " - " + message);
	}
}
