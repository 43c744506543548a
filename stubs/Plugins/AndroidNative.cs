// Stand-in for the Android Native plug-in's notifications, rate dialog, toasts and messages (not rebuilt: records and prints).
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

public class AndroidNotificationManager : Singleton<AndroidNotificationManager>
{
	public class Notification
	{
		public string Title;
		public string Message;
		public int Seconds;
	}

	// Pending local notifications.
	public List<Notification> Scheduled = new List<Notification>();
	private int mLastId;

	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		mLastId++;
		Scheduled.Add(new Notification { Title = title, Message = message, Seconds = seconds });
		Debug.Log("Local notification " + mLastId + " in " + seconds + " s: " + title + " / " + message);
		return mLastId;
	}

	public void CancelAllLocalNotifications()
	{
		Scheduled.Clear();
		Debug.Log("Local notifications cancelled");
	}
}

public enum AndroidDialogTheme
{
	DEVICE_DEFAULT_DARK
}

public enum AndroidDialogResult
{
	YES,
	NO
}

public static class AN_PoupsProxy
{
	// Titles of the rate dialogs shown, in order.
	public static List<string> RateDialogs = new List<string>();

	public static void showRateDialog(string title, string message, string yes, string laiter, string no, AndroidDialogTheme theme)
	{
		RateDialogs.Add(title);
		Debug.Log("Rate dialog: " + title + " / " + message + " [" + yes + "|" + laiter + "|" + no + "]");
	}

	// The player presses a button of the open rate dialog: 0 = first (yes), 1 = second (later), 2 = third (no),
	// sent as the native plug-in does to the GameObject "AndroidRateUsPopUp".
	public static void PressRateDialogButton(int index)
	{
		GameObject.Find("AndroidRateUsPopUp").SendMessage("onPopUpCallBack", index.ToString());
	}

	public static void OpenAppRatePage(string url)
	{
		Application.OpenURL(url);
	}
}

public class AndroidToast
{
	public static void ShowToastNotification(string text, int duration = 0)
	{
		Debug.Log("Toast: " + text);
	}
}

public class AndroidMessage
{
	public static AndroidMessage Create(string title, string message)
	{
		Debug.Log("Message: " + title + " / " + message);
		return new AndroidMessage();
	}
}
