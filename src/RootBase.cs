/*
 * Base game root that holds the single GameProgress object, stores it in PlayerPrefs as base64
 * text of BinaryFormatter output, and measures time away on resume. Awake registers the instance
 * and loads progress; pause and quit stamp the exit time and then save. A resume after the first
 * pause callback hands the time away to OfflineEarning.Check and to the overridable
 * CheckOfflineAdsTimer. Loading, the pause handling and the quit handling all return early while
 * the active scene is "Loading".
 */
using System;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;


public class RootBase : BaseBehaviour
{
    /// <summary>
    /// Set in Awake; GP dereferences it, so GP needs Awake to have run first.
    /// </summary>
    static RootBase mInstance = null;

    protected AudioListener audioListner;

    public GameProgress GameProgress { get; set; }
    public bool ClearData { get; set; }

    protected DateTime dateTime;
    protected float diffInSeconds;

    /// <summary>
    /// When true, the next resume skips the offline check once and clears the flag.
    /// </summary>
    public static bool LoadedSaveDataFromCloud;

    public static RootBase Instance
    {
        get { return mInstance; }
    }

    public static GameProgress GP
    {
        get { return mInstance.GameProgress; }
        private set { mInstance.GameProgress = value; }
    }

    public override void Awake()
    {
        base.Awake();
        mInstance = this;
        LoadData();
        audioListner = Camera.main.GetComponent<AudioListener>();
        Application.targetFrameRate = 40;
    }

    /// <summary>
    /// Cleared by the first OnApplicationPause outside the Loading scene, so that first call never
    /// runs the offline check, whatever its argument.
    /// </summary>
    bool isPausedForTheFirstTime = true;

	public override void OnApplicationPause(bool paused)
	{
		base.OnApplicationPause(paused);

	    if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Loading")
	        return;

	    if (paused)
        {
            // The exit time is stamped before saving so that it is written out with the rest of
            // the progress.
            SaveWelcomeScreenData();

            SaveData();
		}
	    else
	    {
	        if (!isPausedForTheFirstTime)
	            CheckOfflineMinimumTime();
	            
	    }

	    isPausedForTheFirstTime = false;
	}

    public override void OnApplicationQuit()
    {
        base.OnApplicationQuit();

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Loading")
            return;

        // An unfinished tutorial is marked as both started and ended on quit.
        if (Tutorial.IsEnded == false)
        {
            Tutorial.IsStarted = true;
            Tutorial.IsEnded = true;
        }

        SaveWelcomeScreenData();
        SaveData();

        if (ClearData)
        {
            ClearEditorSavedData();
        }
    }

    /// <summary>
    /// In the Loading scene this returns without creating GameProgress, so GameProgress stays
    /// unset.
    /// </summary>
    protected void LoadData()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Loading")
            return;

        // A missing key gives an empty string, which decodes to zero bytes and leads to a fresh
        // GameProgress; malformed data makes the decode or the deserialization throw.
        byte[] buffer = Convert.FromBase64String(PlayerPrefs.GetString("UPrepperData", string.Empty));

        if (buffer.Length > 0)
        {
            IFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                GameProgress = (GameProgress)formatter.Deserialize(stream);
            }        
        }
        else
        {
            GameProgress = new GameProgress();
            Debug.LogWarning("Create empty game preferences");
        }
    }

    protected void SaveData()
    {
        MobileSaveData();
    }

    /// <summary>
    /// Writes to the same PlayerPrefs key that LoadData reads.
    /// </summary>
    public void MobileSaveData()
    {
        UnityEngine.Debug.Log("MobileSaveData()");
        byte[] buffer = SaveDataToBytes();
        String bufferStr = Convert.ToBase64String(buffer);
        UnityEngine.PlayerPrefs.SetString("UPrepperData", bufferStr);
 
    }

    public byte[] SaveDataToBytes()
    {
        IFormatter formatter = new BinaryFormatter();
        using (MemoryStream stream = new MemoryStream())
        {
            formatter.Serialize(stream, GameProgress);
            return stream.ToArray();
        }
    }

    private void SaveWelcomeScreenData()
    {
        // ToBinary keeps the local-time kind, so FromBinary in CalculateOfflineTime reads it back
        // in the same terms as DateTime.Now.
        GameProgress.Common.GameExitOrSuspendDateTime = System.DateTime.Now.ToBinary();
    }

    /// <summary>
    /// Also caches the decoded exit time and the difference in the dateTime and diffInSeconds
    /// fields; each call reads the clock again.
    /// </summary>
    protected float CalculateOfflineTime()
    {
        dateTime = DateTime.FromBinary(GameProgress.Common.GameExitOrSuspendDateTime);
        diffInSeconds = (float)(DateTime.Now - dateTime).TotalSeconds;
        return diffInSeconds;
    }

    /// <summary>
    /// Has no behaviour here; it receives the offline seconds on every resume check that the cloud
    /// flag does not skip.
    /// </summary>
    public virtual void CheckOfflineAdsTimer(float offlineTime)
    {
    }

    protected void CheckOfflineMinimumTime()
    {
        if (LoadedSaveDataFromCloud)
        {
            LoadedSaveDataFromCloud = false;
            return;
        }

        // The time is measured three times in this method, so the threshold test, the delegate
        // used by Check and the ads hook see values that differ by the time between the calls.
        if (CalculateOfflineTime() > Constants.OfflineMinimumTime)
        {
            RootGame.Instance.OfflineEarning.Check(CalculateOfflineTime);
        }

        CheckOfflineAdsTimer(CalculateOfflineTime());
    }

    public static void ClearEditorSavedData()
    {
    }

    /// <summary>
    /// Calls the InputHandle hook every frame after the base update.
    /// </summary>
    public override void Update()
    {
        base.Update();
        InputHandle();
    }

	public virtual void InputHandle()
	{
	}

    public void LoadLevel(string name)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(name);
    }

    public void LoadLevelAsync(string name)
    {
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(name);
    }
}
