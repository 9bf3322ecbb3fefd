/*
 * A UI contract for note panels, alert tips, and showing or fetching panels by name.
 */
using UnityEngine;

public interface UIInf
{
	void showNotePanel(NOTE_FROM from, NOTE_REASON reason, string data = "");

	void ShowAlertTip(string message);

	void ShowPanel(string panelName, int depth = 0);

	GameObject getPanel(string panelName);
}
