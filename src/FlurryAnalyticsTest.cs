/*
 * Draws six immediate-mode buttons in two rows, and each button sends one Flurry analytics call.
 * The current platform is appended to every event name, so runs on different devices log separate
 * events. The end buttons reuse the names built by the timed-event buttons, so each one closes the
 * matching event that was started earlier. Escape quits the application.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlurryAnalyticsTest : MonoBehaviour {
	/// <summary>
	/// Three buttons with 10-pixel gaps and margins fill the shorter screen side, giving (min side
	/// − 40) / 3; for example, 1080 wide gives about 346.7 pixels. The field initializer reads
	/// Screen when the component is constructed.
	/// </summary>
	private float _buttonWidth = (Mathf.Min(Screen.height, Screen.width) - 40f) / 3f;
	private float _buttonHeight = 60;
	
	void OnGUI() {
		if (GUI.Button(new Rect(10, 100, _buttonWidth, _buttonHeight), "Log Event")) {
			FlurryAnalytics.Instance().LogEvent("TEST_EVENT_NO_PARAMS_"+Application.platform.ToString());
		}
		if (GUI.Button(new Rect(20+_buttonWidth, 100, _buttonWidth, _buttonHeight), "Log Event\n(With params)")) {
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("key0", "val0");
			parameters.Add("key1", "val1");
			parameters.Add("key2", "val2");
			FlurryAnalytics.Instance().LogEvent("TEST_EVENT_WITH_PARAMS_"+Application.platform.ToString(), parameters, false);
		}
		if (GUI.Button(new Rect(30+2*_buttonWidth, 100, _buttonWidth, _buttonHeight), "Log Timed Event")) {
			FlurryAnalytics.Instance().LogTimedEvent("TEST_EVENT_TIMED_"+Application.platform.ToString());
		}
		if (GUI.Button(new Rect(10, 200, _buttonWidth, _buttonHeight), "Log Timed Event\n(With params)")) {
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("key0", "val0");
			parameters.Add("key1", "val1");
			parameters.Add("key2", "val2");
			FlurryAnalytics.Instance().LogTimedEvent("TEST_EVENT_TIMED_WITH_PARAMS_"+Application.platform.ToString(), parameters);
		}
		if (GUI.Button(new Rect(20+_buttonWidth, 200, _buttonWidth, _buttonHeight), "End Timed Event")) {
			// Uses the same name string as the Log Timed Event button, so it ends that event.
			FlurryAnalytics.Instance().EndTimedEvent("TEST_EVENT_TIMED_"+Application.platform.ToString());
		}
		if (GUI.Button(new Rect(30+2*_buttonWidth, 200, _buttonWidth, _buttonHeight), "End Timed Event\n(With params)")) {
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("end_key0", "end_val0");
			parameters.Add("end_key1", "end_val1");
			parameters.Add("end_key2", "end_val2");
			FlurryAnalytics.Instance().EndTimedEvent("TEST_EVENT_TIMED_WITH_PARAMS_"+Application.platform.ToString(), parameters);
		}
	}

	// Update is called once per frame
	void Update () {
		// Exit upon ESC key press
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}
}
