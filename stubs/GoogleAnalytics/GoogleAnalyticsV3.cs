// Stand-in for the Google Analytics plugin component: events and screens are only logged.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value = 0) {
		Debug.Log("Analytics event: " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
	}

	public void LogScreen(string title) {
		Debug.Log("Analytics screen: " + title);
	}
}
