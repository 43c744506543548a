/*
 * Links the game's saved progress, kept as the "UPrepperData" player pref string, to Google Play
 * saved-game snapshots. One persistent instance connects at Start, and once the device's accounts
 * load it fetches the list of available saves. Saving starts from the library's new-save request:
 * a coroutine captures the screen, refreshes the pref and uploads both as a snapshot. Loading
 * writes a received snapshot back into the pref and reloads the current scene. Library events are
 * attached in Start and removed in OnDestroy, while the two per-request handlers unsubscribe
 * themselves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayService : BaseBehaviour
{
	/// <summary>
	/// Holds the first instance to finish Awake; later copies destroy themselves and never replace
	/// it.
	/// </summary>
	private static PlayService mInstance;

	/// <summary>
	/// Null until some instance has run Awake, so other objects reading it during their own Awake
	/// may see null.
	/// </summary>
	public static PlayService Instance
	{
		get
		{
			return PlayService.mInstance;
		}
	}

	public override void Awake()
	{
		base.Awake();
		// A second PlayService, such as one placed in a scene that is loaded again, destroys its
		// own GameObject and skips the rest, leaving the existing instance in place.
		if (PlayService.mInstance != null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		PlayService.mInstance = this;
		// Keeps the service alive across scene loads, which matters because ActionGameSaveLoaded
		// reloads the scene after restoring data.
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	public override void Start()
	{
		base.Start();
		// Each handler is attached before the call that can raise its event, so a result delivered
		// during that call is not missed.
		GooglePlayConnection.ActionConnectionResultReceived += new Action<GooglePlayConnectionResult>(this.ActionConnectionResultReceived);
		GooglePlayConnection.Instance.Connect();
		GooglePlayManager.ActionAvailableDeviceAccountsLoaded += new Action<List<string>>(this.ActionAvaliableDeviceAccountsLoaded);
		// The accounts-loaded handler is what calls LoadSavedGames, so the saves list is fetched
		// only after this request answers.
		GooglePlayManager.Instance.RetrieveDeviceGoogleAccounts();
		GooglePlaySavedGamesManager.ActionGameSaveLoaded += new Action<GP_SpanshotLoadResult>(this.ActionGameSaveLoaded);
		GooglePlaySavedGamesManager.ActionNewGameSaveRequest += new Action(this.ActionNewGameSaveRequest);
		GooglePlaySavedGamesManager.ActionConflict += new Action<GP_SnapshotConflict>(this.ActionConflict);
	}

	/// <summary>
	/// Removes the static handlers added in Start. Each delegate holds a reference to this
	/// instance, so leaving them attached would keep calling into a destroyed object.
	/// </summary>
	private void OnDestroy()
	{
		GooglePlayConnection.ActionConnectionResultReceived -= new Action<GooglePlayConnectionResult>(this.ActionConnectionResultReceived);
		GooglePlayManager.ActionAvailableDeviceAccountsLoaded -= new Action<List<string>>(this.ActionAvaliableDeviceAccountsLoaded);
		GooglePlaySavedGamesManager.ActionNewGameSaveRequest -= new Action(this.ActionNewGameSaveRequest);
		GooglePlaySavedGamesManager.ActionGameSaveLoaded -= new Action<GP_SpanshotLoadResult>(this.ActionGameSaveLoaded);
		GooglePlaySavedGamesManager.ActionConflict -= new Action<GP_SnapshotConflict>(this.ActionConflict);
	}

	public void ShowSavedGamesUI()
	{
		// Caps the native picker at one saved game, matching the single fixed snapshot name used
		// when saving.
		int maxNumberOfSavedGamesToShow = 1;
		GooglePlaySavedGamesManager.Instance.ShowSavedGamesUI("Save/Load Game Progress", maxNumberOfSavedGamesToShow, true, true);
		Debug.Log("ShowSavedGamesUI()");
	}

	/// <summary>
	/// Subscribes for one result only; ActionAvailableGameSavesLoaded removes itself when the list
	/// arrives.
	/// </summary>
	private void LoadSavedGames()
	{
		GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded += new Action<GooglePlayResult>(this.ActionAvailableGameSavesLoaded);
		GooglePlaySavedGamesManager.Instance.LoadAvailableSavedGames();
		Debug.Log("Loading saved games..");
	}

	/// <summary>
	/// Raised when a chosen snapshot finishes loading. On success the snapshot's string data
	/// replaces the local "UPrepperData" pref, and the active scene is reloaded by build index so
	/// the game restarts from the restored data. On failure only the message is logged.
	/// </summary>
	private void ActionGameSaveLoaded(GP_SpanshotLoadResult result)
	{
		Debug.Log("ActionGameSaveLoaded: " + result.Message);
		if (result.IsSucceeded)
		{
			Debug.Log("Snapshot.Title: " + result.Snapshot.meta.Title);
			Debug.Log("Snapshot.Description: " + result.Snapshot.meta.Description);
			Debug.Log("Snapshot.CoverImageUrl): " + result.Snapshot.meta.CoverImageUrl);
			Debug.Log("Snapshot.stringData: " + result.Snapshot.stringData);
			Debug.Log("Snapshot.LastModifiedTimestamp: " + result.Snapshot.meta.LastModifiedTimestamp);
			Debug.Log("Snapshot.bytes.Length: " + result.Snapshot.bytes.Length);
			PlayerPrefs.SetString("UPrepperData", result.Snapshot.stringData);
			// Set before the reload so code in the reloaded scene can tell the data came from the
			// cloud.
			RootBase.LoadedSaveDataFromCloud = true;
			UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
			AndroidToast.ShowToastNotification("Data is being restored");
		}
		Debug.Log("Games Loaded: " + result.Message);
	}

	private void ActionAvailableGameSavesLoaded(GooglePlayResult res)
	{
		// Unsubscribing first keeps this handler one-shot: each LoadSavedGames call adds exactly
		// one subscription, and this removes it.
		GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded -= new Action<GooglePlayResult>(this.ActionAvailableGameSavesLoaded);
		if (res.IsSucceeded)
		{
			// Only logs metadata; the list stays in
			// GooglePlaySavedGamesManager.Instance.AvailableGameSaves for later use.
			foreach (GP_SnapshotMeta meta in GooglePlaySavedGamesManager.Instance.AvailableGameSaves)
			{
				Debug.Log("Meta.Title: " + meta.Title);
				Debug.Log("Meta.Description: " + meta.Description);
				Debug.Log("Meta.CoverImageUrl): " + meta.CoverImageUrl);
				Debug.Log("Meta.LastModifiedTimestamp: " + meta.LastModifiedTimestamp);
				Debug.Log("Meta.TotalPlayedTime" + meta.TotalPlayedTime);
			}
		}
		else
		{
			AndroidMessage.Create("Fail", "Available Game Saves Load failed");
		}
	}

	/// <summary>
	/// On a YES answer, loads the first available save by its title. AvailableGameSaves must hold
	/// at least one entry, or the index throws.
	/// </summary>
	private void OnSpanshotLoadDialogComplete(AndroidDialogResult res)
	{
		if (res == AndroidDialogResult.YES)
		{
			GP_SnapshotMeta firstSave = GooglePlaySavedGamesManager.Instance.AvailableGameSaves[0];
			GooglePlaySavedGamesManager.Instance.LoadSpanshotByName(firstSave.Title);
		}
	}

	/// <summary>
	/// Raised when the player asks for a new save. The work runs in a coroutine because the
	/// screenshot has to wait for the frame to finish.
	/// </summary>
	private void ActionNewGameSaveRequest()
	{
		Debug.Log("New  Game Save Requested, Creating new save..");
		base.StartCoroutine(this.MakeScreenshotAndSaveGameData());
		AndroidToast.ShowToastNotification("Please wait few seconds, for saving game");
	}

	/// <summary>
	/// Captures the screen, refreshes the local save string and uploads both as a snapshot. Every
	/// save is sent under the same name with a fixed played time of 20000.
	/// </summary>
	private IEnumerator MakeScreenshotAndSaveGameData()
	{
		// ReadPixels copies from the current render target, so it has to wait until the frame has
		// been fully drawn.
		yield return new WaitForEndOfFrame();
		int ScreenshotWidth = Screen.width;
		int ScreenshotHeight = Screen.height;
		// Full-screen RGB24 texture without mipmaps; a 1920x1080 screen gives a 1920x1080 cover
		// image.
		Texture2D Screenshot = new Texture2D(ScreenshotWidth, ScreenshotHeight, TextureFormat.RGB24, false);
		Screenshot.ReadPixels(new Rect(0f, 0f, (float)ScreenshotWidth, (float)ScreenshotHeight), 0, 0);
		Screenshot.Apply();
		long TotalPlayedTime = 20000L;
		string currentSaveName = "TestingSameName";
		// Month/day/year with a 24-hour clock and no leading zero on the hour.
		string description = "Modified data at: " + DateTime.Now.ToString("MM/dd/yyyy H:mm:ss");
		Debug.Log("description =" + description);
		// One-shot subscription; ActionGameSaveResult removes it when the result arrives.
		GooglePlaySavedGamesManager.ActionGameSaveResult += new Action<GP_SpanshotLoadResult>(this.ActionGameSaveResult);
		// Runs before the pref is read in the next call, so the snapshot carries whatever this
		// leaves in "UPrepperData". If the pref is absent, an empty string is sent.
		RootGame.Instance.MobileSaveData();
		GooglePlaySavedGamesManager.Instance.CreateNewSnapshot(currentSaveName, description, Screenshot, PlayerPrefs.GetString("UPrepperData", string.Empty), TotalPlayedTime);
		// The texture is destroyed right after being passed to CreateNewSnapshot, to free its
		// memory.
		UnityEngine.Object.Destroy(Screenshot);
		yield break;
	}

	/// <summary>
	/// Reports the upload outcome in a toast and names the snapshot title on success.
	/// </summary>
	private void ActionGameSaveResult(GP_SpanshotLoadResult result)
	{
		GooglePlaySavedGamesManager.ActionGameSaveResult -= new Action<GP_SpanshotLoadResult>(this.ActionGameSaveResult);
		Debug.Log("ActionGameSaveResult: " + result.Message);
		string message = string.Empty;
		if (result.IsSucceeded)
		{
			message = "Games Saved: " + result.Snapshot.meta.Title;
			Debug.Log(message);
		}
		else
		{
			message = "Games Save Failed";
			Debug.Log(message);
		}
		AndroidToast.ShowToastNotification(message);
	}

	/// <summary>
	/// Only logs; nothing else here waits on the connection result.
	/// </summary>
	private void ActionConnectionResultReceived(GooglePlayConnectionResult result)
	{
		if (result.IsSuccess)
		{
			Debug.Log("Connected!");
		}
		else
		{
			Debug.Log("Conection failed with code: " + result.code.ToString());
		}
	}

	/// <summary>
	/// Builds a log entry with one account per line, then starts loading saves. With an empty list
	/// only the header is logged, and saves are still requested.
	/// </summary>
	private void ActionAvaliableDeviceAccountsLoaded(List<string> list)
	{
		string accounts = "Device contains following google accounts:\n";
		foreach (string account in list)
		{
			accounts = accounts + account + "\n";
		}
		Debug.Log("Accounts Loaded " + accounts);
		this.LoadSavedGames();
	}

	/// <summary>
	/// Resolves a conflict by keeping whichever snapshot has the later LastModifiedTimestamp; on a
	/// tie the first Snapshot wins. For example, timestamps 1000 and 1500 keep the conflicting
	/// snapshot at 1500.
	/// </summary>
	private void ActionConflict(GP_SnapshotConflict result)
	{
		Debug.Log("Conflict Detected: ");
		GP_Snapshot snapshot = result.Snapshot;
		GP_Snapshot conflictingSnapshot = result.ConflictingSnapshot;
		GP_Snapshot keptSnapshot = snapshot;
		if (snapshot.meta.LastModifiedTimestamp < conflictingSnapshot.meta.LastModifiedTimestamp)
		{
			keptSnapshot = conflictingSnapshot;
		}
		result.Resolve(keptSnapshot);
		Debug.Log("Conflict resolve");
	}
}
