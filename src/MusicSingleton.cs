/*
 * Keeps a single music player alive across scenes. The first instance becomes Instance and
 * survives scene loads, while later copies hand it their clip and destroy themselves. Clips load
 * from Resources/Music, and Play picks one by the current city index. The enabled flag lives in
 * RootBase.GP.Settings, but in the Loading scene reads report true and writes are dropped. Game
 * messages stop, restart, pause or resume the music.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MusicSingleton : BaseBehaviour
{

    public enum EState
    {
        Play,
        Pause,
    }

    public AudioClip[] GetLoadedClips()
    {
        return loadedClips;
    }

    #region Mono
    private static MusicSingleton instance = null;
    public static MusicSingleton Instance
    {
        get { return MusicSingleton.instance; }
    }
    #endregion

    #region Private
    private EState mState = EState.Play;
    public AudioSource myAudio;

    [SerializeField]
    private AudioClip[] cities;

    [Header("Special Music Settings")]
    private float volumeRatio = 0.8f;

    private bool isCanPlay;

    private AudioClip[] loadedClips = new AudioClip[8];

    #endregion
    public override void Awake()
    {
        base.Awake();

        // Replaces the eight-slot array with whatever the Music folder holds; an empty folder
        // makes Play return early.
        loadedClips = Resources.LoadAll<AudioClip>("Music");

        myAudio = GetComponent<AudioSource>();
        myAudio.ignoreListenerVolume = true;
        // Each new instance scales its own volume by 0.8. A duplicate passes its already scaled
        // volume to the survivor, but only when their clips differ.
        myAudio.volume *= volumeRatio;

        if (instance != null && instance != this)
        {
            if (instance.myAudio.clip != myAudio.clip)
            {
                instance.myAudio.clip = myAudio.clip;
                instance.myAudio.volume = myAudio.volume;
                instance.myAudio.Play();
            }
            Destroy(gameObject);
        }
        else
        {
            instance = this;

            if (SceneManager.GetActiveScene().name == "Game")
            {
                CheckState();
            }
            else if (PlayerPrefs.GetInt("IsMusicEnabled", 1) == 1)
            {
                State = EState.Play;
            }

            DontDestroyOnLoad(gameObject);
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // Paired with the unsubscribe in OnDisable, so a disabled or destroyed copy stops getting
        // scene callbacks.
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    public override void OnDisable()
    {
        base.OnDisable();
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "Game")
        {
            // Subscribes on every Game scene load, so music switched on later follows the game's
            // events; nothing here unsubscribes.
            RootGame.Instance.OnAction += HandleOnAction;
            if (IsMusicEnabled)
                Play();
        }
    }

    #region Event Hadlers

    public override void HandleOnAction(object sender, GameActionArgs e)
    {
        base.HandleOnAction(sender, e);

        if (e.Message == EMessage.GotoNextCityYesBtnPressed ||
            e.Message == EMessage.GamePlotCompleted1 ||
            e.Message == EMessage.GamePlotCompleted2)
        {
            myAudio.Stop();
        }
        else if (e.Message == EMessage.NextCityContinueBtnPressed)
        {
            Play();
        }
        else if (e.Message == EMessage.BoosterDeadshotActivated)
        {
            if (IsMusicEnabled)
            {
                myAudio.Pause();
            }
        }
        else if (e.Message == EMessage.BoosterDeadshotDeactivated)
        {
            if (IsMusicEnabled)
            {
                // Invoke finds the method by its name as a string, so renaming UnPause silently
                // stops the music from resuming 2.5 seconds after Deadshot ends.
                Invoke("UnPause", 2.5f);
            }
        }
    }

    private void UnPause()
    {
        myAudio.UnPause();
    }

    #endregion

    public void Play()
    {
        if (SceneManager.GetActiveScene().name == "Loading")
        {
            return;
        }
        if (RootGame.Instance.City == null)
        {
            return;
        }
        if (loadedClips.Length == 0)
        {
            return;
        }
        // The modulo wraps city indices past the clip count; for example, city 10 with 8 clips
        // plays clip 2.
        int clipIndex = RootGame.Instance.City.CurrentCityIndex % loadedClips.Length;
        AudioClip clip = loadedClips[clipIndex];
        if (myAudio == null)
        {
            return;
        }
        if (!IsMusicEnabled)
        {
            return;
        }
        myAudio.clip = clip;
        myAudio.Play();
    }

    public void PlayMusic()
    {
        IsMusicEnabled = true;
        if (!myAudio.isPlaying)
        {
            // Resumes the current clip first, so music still sounds when Play returns early, for
            // example before a city exists. Play then swaps in the city's clip.
            myAudio.Play();
            Play();
        }
    }

    public void StopMusic()
    {
        IsMusicEnabled = false;
        myAudio.Pause();
    }

    public void ChangeState()
    {
        if (State == EState.Play)
        {
            State = EState.Pause;
        }
        else if (State == EState.Pause)
        {
            State = EState.Play;
        }
    }

    private void CheckState()
    {
        if (IsMusicEnabled)
        {
            State = EState.Play;
        }
        else
        {
            State = EState.Pause;
        }
    }

    #region IS Properties

    public EState State
    {
        set
        {
            // PlayMusic and StopMusic also write IsMusicEnabled, so each change through State or
            // ChangeState persists the player's choice.
            if (value == EState.Play)
            {
                PlayMusic();
            }
            else if (value == EState.Pause)
            {
                StopMusic();
            }
            mState = value;
        }
        get
        {
            return mState;
        }
    }

    public bool IsMusicEnabled
    {
        get
        {
            if (SceneManager.GetActiveScene().name == "Loading")
            {
                return true;
            }
            return RootBase.GP.Settings.IsMusicEnabled;
        }
        set
        {
            if (SceneManager.GetActiveScene().name == "Loading")
            {
                return;
            }
            RootBase.GP.Settings.IsMusicEnabled = value;
        }
    }

    #endregion
}
