/*
 * Stores and restores the game's saved progress through iCloud on iOS, using the single cloud key
 * "Save" to hold the "UPrepperData" player pref string. SaveData refreshes the pref and writes it
 * to the cloud. LoadData only requests the key; the value arrives later in
 * OnCloudDataReceivedAction, which writes it back into the pref and reloads the active scene.
 * Event handlers are attached in Awake and detached in OnDestroy.
 */
using SA.Common.Models;
using SA.Common.Pattern;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SaveDataManager : BaseIOSFeaturePreview
{
	/// <summary>
	/// Gates SaveData and LoadData; Awake sets it true.
	/// </summary>
	private bool isConnected;

	private void Awake()
	{
		this.isConnected = true;
		iCloudManager.OnCloudDataReceivedAction += new Action<iCloudData>(this.OnCloudDataReceivedAction);
		iCloudManager.OnStoreDidChangeExternally += new Action<System.Collections.Generic.List<iCloudData>>(this.HandleOnStoreDidChangeExternally);
	}

	public void OnApplicationPause(bool paused)
	{
	}

	/// <summary>
	/// Only logs the key of each externally changed entry; local data is not updated here.
	/// </summary>
	private void HandleOnStoreDidChangeExternally(System.Collections.Generic.List<iCloudData> changedData)
	{
		foreach (iCloudData data in changedData)
		{
			ISN_Logger.Log("Cloud data with key:  " + data.key + " was chnaged", LogType.Log);
		}
	}

	public void SaveData()
	{
		if (!this.isConnected)
		{
			this.ShowConnectionFailedMsg();
			return;
		}
		// Called first so the pref read on the next line holds current progress.
		RootGame.Instance.MobileSaveData();
		Singleton<iCloudManager>.Instance.SetString("Save", PlayerPrefs.GetString("UPrepperData"));
		this.ShowDataSavedMsg();
		Debug.Log("Save iOS Data");
	}

	public void LoadData()
	{
		if (!this.isConnected)
		{
			this.ShowConnectionFailedMsg();
			return;
		}
		// The popup below appears as soon as the request is sent; the value itself is handled in
		// OnCloudDataReceivedAction.
		Singleton<iCloudManager>.Instance.RequestDataForKey("Save");
		this.ShowDataLoadedMsg();
		Debug.Log("Load iOS Data");
	}

	private void ShowConnectionFailedMsg()
	{
		IOSNativePopUpManager.showMessage("iCloud", "Connection Failed");
		Debug.Log("iCloud Connection Failed");
	}

	private void ShowDataSavedMsg()
	{
		IOSNativePopUpManager.showMessage("iCloud", "Data Saved");
		Debug.Log("iCloud Data Saved");
	}

	private void ShowDataLoadedMsg()
	{
		IOSNativePopUpManager.showMessage("iCloud", "Data Loaded");
		Debug.Log("iCloud Data Loaded");
	}

	private void OnCloundInitAction(Result result)
	{
		if (result.IsSucceeded)
		{
			this.isConnected = true;
			Debug.Log("iCloud Initialization Success!");
			IOSNativePopUpManager.showMessage("iCloud", "Initialization Success!");
		}
		else
		{
			Debug.Log("iCloud Initialization Failed!");
			IOSNativePopUpManager.showMessage("iCloud", "Initialization Failed!");
		}
	}

	/// <summary>
	/// An empty result shows a popup and leaves local data untouched. Otherwise the value
	/// overwrites "UPrepperData", and the scene reloads by build index to pick it up.
	/// </summary>
	private void OnCloudDataReceivedAction(iCloudData data)
	{
		if (data.IsEmpty)
		{
			IOSNativePopUpManager.showMessage(data.Key, " is empty");
		}
		else
		{
			Debug.Log("data.value =" + data.StringValue);
			IOSNativePopUpManager.showMessage(data.stringValue, data.StringValue);
			PlayerPrefs.SetString("UPrepperData", data.StringValue);
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		}
	}

	private void OnDestroy()
	{
		iCloudManager.OnCloudInitAction -= new Action<Result>(this.OnCloundInitAction);
		iCloudManager.OnCloudDataReceivedAction -= new Action<iCloudData>(this.OnCloudDataReceivedAction);
		iCloudManager.OnStoreDidChangeExternally -= new Action<System.Collections.Generic.List<iCloudData>>(this.HandleOnStoreDidChangeExternally);
	}
}
