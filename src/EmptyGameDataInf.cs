/*
 * Implements UIInf with empty members: getPanel always returns null, and showNotePanel only hands
 * a fixed message to Log.e.
 */
using UnityEngine;

public class EmptyGameDataInf : UIInf
{
	public void showNotePanel(NOTE_FROM from, NOTE_REASON reason, string data = "")
	{
		Log.e("这里需要显示提示框");
	}

	public void ShowAlertTip(string message)
	{
	}

	public void ShowPanel(string panelName, int depth = 0)
	{
	}

	public GameObject getPanel(string panelName)
	{
		return null;
	}
}
