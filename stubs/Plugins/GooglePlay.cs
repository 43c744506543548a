// Stand-in for the Android Native plug-in's Google Play services (not rebuilt: snapshots kept in memory).
using System;
using System.Collections.Generic;
using System.Text;
using SA.Common.Pattern;
using UnityEngine;

public enum GP_ConnectionResultCode
{
	SUCCESS
}

public class GooglePlayConnectionResult
{
	public GP_ConnectionResultCode code;

	public bool IsSuccess { get { return code == GP_ConnectionResultCode.SUCCESS; } }
}

public class GooglePlayConnection : Singleton<GooglePlayConnection>
{
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	/// <summary>
	/// Raises SUCCESS, the default and only code, at once, so every connection succeeds; the
	/// plug-in answers later and can fail.
	/// </summary>
	public void Connect()
	{
		if (ActionConnectionResultReceived != null)
			ActionConnectionResultReceived(new GooglePlayConnectionResult());
	}
}

public class GooglePlayManager : Singleton<GooglePlayManager>
{
	public static event Action<List<string>> ActionAvailableDeviceAccountsLoaded;

	/// <summary>
	/// Always reports no accounts, where the plug-in lists the device's Google accounts.
	/// </summary>
	public void RetrieveDeviceGoogleAccounts()
	{
		if (ActionAvailableDeviceAccountsLoaded != null)
			ActionAvailableDeviceAccountsLoaded(new List<string>());
	}
}

public class GooglePlayResult
{
	public bool IsSucceeded { get; internal set; }
	public string Message { get; internal set; }
}

public class GP_SpanshotLoadResult : GooglePlayResult
{
	public GP_Snapshot Snapshot { get; internal set; }
}

public class GP_SnapshotMeta
{
	public string Title;
	public string Description;
	public string CoverImageUrl = "";
	public long LastModifiedTimestamp;
	public long TotalPlayedTime;
}

public class GP_Snapshot
{
	public GP_SnapshotMeta meta;
	public byte[] bytes;
	public string stringData;
}

public class GP_SnapshotConflict
{
	public GP_Snapshot Snapshot { get; internal set; }
	public GP_Snapshot ConflictingSnapshot { get; internal set; }

	public void Resolve(GP_Snapshot snapshot)
	{
		GooglePlaySavedGamesManager.Snapshots[snapshot.meta.Title] = snapshot;
	}
}

public class GooglePlaySavedGamesManager : Singleton<GooglePlaySavedGamesManager>
{
	public static event Action<GooglePlayResult> ActionAvailableGameSavesLoaded;
	public static event Action<GP_SpanshotLoadResult> ActionGameSaveLoaded;
	public static event Action<GP_SpanshotLoadResult> ActionGameSaveResult;
	public static event Action ActionNewGameSaveRequest;
	public static event Action<GP_SnapshotConflict> ActionConflict;

	// The cloud store: snapshot name -> snapshot.
	public static Dictionary<string, GP_Snapshot> Snapshots = new Dictionary<string, GP_Snapshot>();
	// True while the saved-games UI is shown; a test answers it with ChooseNewSave / ChooseSnapshot.
	public static bool IsSavedGamesUIShown;

	public List<GP_SnapshotMeta> AvailableGameSaves
	{
		get
		{
			List<GP_SnapshotMeta> metas = new List<GP_SnapshotMeta>();
			foreach (GP_Snapshot snapshot in Snapshots.Values)
				metas.Add(snapshot.meta);
			return metas;
		}
	}

	/// <summary>
	/// Shows nothing and ignores the count and both flags, unlike the plug-in's Google Play UI.
	/// </summary>
	public void ShowSavedGamesUI(string title, int maxNumberOfSavedGamesToShow, bool allowAddButton = true, bool allowDelete = true)
	{
		Debug.Log("Saved games UI: " + title);
		IsSavedGamesUIShown = true;
	}

	// The player presses "new save" in the saved-games UI.
	public static void ChooseNewSave()
	{
		IsSavedGamesUIShown = false;
		if (ActionNewGameSaveRequest != null)
			ActionNewGameSaveRequest();
	}

	// The player picks an existing snapshot in the saved-games UI.
	public static void ChooseSnapshot(string name)
	{
		IsSavedGamesUIShown = false;
		Instance.LoadSpanshotByName(name);
	}

	public void LoadAvailableSavedGames()
	{
		if (ActionAvailableGameSavesLoaded != null)
			ActionAvailableGameSavesLoaded(new GooglePlayResult { IsSucceeded = true, Message = "OK" });
	}

	public void LoadSpanshotByName(string name)
	{
		GP_Snapshot snapshot;
		bool found = Snapshots.TryGetValue(name, out snapshot);
		if (ActionGameSaveLoaded != null)
			ActionGameSaveLoaded(new GP_SpanshotLoadResult { IsSucceeded = found, Message = found ? "OK" : "Snapshot not found", Snapshot = snapshot });
	}

	/// <summary>
	/// The cover image is ignored, so CoverImageUrl stays empty, unlike the plug-in, which uploads
	/// it.
	/// </summary>
	public void CreateNewSnapshot(string name, string description, Texture2D coverImage, string spanshotData, long PlayedTime)
	{
		GP_SnapshotMeta meta = new GP_SnapshotMeta { Title = name, Description = description, LastModifiedTimestamp = DateTimeOffset.Now.ToUnixTimeMilliseconds(), TotalPlayedTime = PlayedTime };
		GP_Snapshot snapshot = new GP_Snapshot { meta = meta, bytes = Encoding.UTF8.GetBytes(spanshotData), stringData = spanshotData };
		Snapshots[name] = snapshot;
		if (ActionGameSaveResult != null)
			ActionGameSaveResult(new GP_SpanshotLoadResult { IsSucceeded = true, Message = "OK", Snapshot = snapshot });
	}
}
