// Stand-in for the iOS Native plug-in's iCloud, logger and pop-ups (not rebuilt: iCloud keys kept in memory).
using System;
using System.Collections.Generic;
using SA.Common.Models;
using SA.Common.Pattern;
using UnityEngine;

public class iCloudData
{
	public iCloudData(string key, string value)
	{
		Key = key;
		StringValue = value;
	}

	public string Key { get; private set; }
	public string StringValue { get; private set; }
	public string key { get { return Key; } }
	public string stringValue { get { return StringValue; } }
	public bool IsEmpty { get { return string.IsNullOrEmpty(StringValue); } }
}

public class iCloudManager : Singleton<iCloudManager>
{
	public static event Action<iCloudData> OnCloudDataReceivedAction;
	public static event Action<List<iCloudData>> OnStoreDidChangeExternally;
	public static event Action<Result> OnCloudInitAction;

	// The cloud key-value store.
	public static Dictionary<string, string> Store = new Dictionary<string, string>();

	public void SetString(string key, string val)
	{
		Store[key] = val;
	}

	public void RequestDataForKey(string key)
	{
		string value;
		Store.TryGetValue(key, out value);
		if (OnCloudDataReceivedAction != null)
			OnCloudDataReceivedAction(new iCloudData(key, value));
	}
}

public class ISN_Logger
{
	public static void Log(string message, LogType logType = LogType.Log)
	{
		Debug.Log(message);
	}
}

public class IOSNativePopUpManager
{
	// "title: message" of every pop-up shown.
	public static List<string> Messages = new List<string>();

	/// <summary>
	/// Shows no alert, unlike the plug-in's native iOS pop-up: it only records "title: message" and
	/// logs it.
	/// </summary>
	public static void showMessage(string title, string message)
	{
		Messages.Add(title + ": " + message);
		Debug.Log("Pop-up: " + title + ": " + message);
	}
}

public class BaseIOSFeaturePreview : MonoBehaviour
{
}
