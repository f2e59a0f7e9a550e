// Stand-in for the Etcetera review prompt plug-in: logs what it is asked and shows no prompt.
using UnityEngine;

public static class EtceteraAndroid
{
	public static void askForReview(int launches, int hours, int hoursBetween, string title, string message, bool isAmazon)
	{
		Debug.Log("EtceteraAndroid: askForReview " + launches + " " + hours + " " + hoursBetween + " " + isAmazon + " \"" + title + "\" \"" + message + "\"");
	}
}
