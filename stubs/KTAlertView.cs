// Replacement for the KTAlertView native alert plug-in: the alert is printed and kept open until the
// host answers it (cancel is 0, the buttons 1..n), which raises AlertViewReturned.
using System;
using UnityEngine;

public class KTAlertView
{
	static KTAlertView instance;
	public static KTAlertView sharedInstance { get { return instance ?? (instance = new KTAlertView()); } }

	public event Action<int, int> AlertViewReturned;

	/// <summary>The open alert's tag, or -1 when none is open.</summary>
	public int OpenTag { get; private set; } = -1;

	internal static void Reset() { instance = null; }

	public void ShowAlertViewCS(string title, string message, string cancel, string[] buttons, int tag)
	{
		OpenTag = tag;
		Host.Print("[alert " + tag + "] " + title + " / " + message + " [0:" + cancel + "]" + string.Concat(Array.ConvertAll(buttons, b => " [" + (Array.IndexOf(buttons, b) + 1) + ":" + b + "]")));
	}

	/// <summary>The player answers the open alert.</summary>
	public void Answer(int clickedIndex)
	{
		if (OpenTag < 0) return;
		int tag = OpenTag;
		OpenTag = -1;
		AlertViewReturned?.Invoke(tag, clickedIndex);
	}
}
