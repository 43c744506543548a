/*
 * Plays the game's sound effects from clips assigned in the Inspector and exposes one live
 * instance through the static Instance, set in Awake. PlaySound maps an ESoundType to a clip and
 * plays it through this object's AudioSource, but drops any call made while a shared cooldown,
 * counted down in Update, is still running. PlaySFX instead spawns a throwaway object with its own
 * AudioSource so volume and a random pitch can be set per call, then schedules its destruction
 * when playback ends. GetWeaponClip maps the hero's weapon type to its firing sound for hero
 * attacks.
 */
using UnityEngine;

public class AudioHandler : BaseBehaviour
{
    /// <summary>
    /// The Headers only group fields in the Inspector; a field left empty makes PlaySound log a
    /// warning instead of playing.
    /// </summary>
    [Header("General")]
    public AudioClip GeneralClick;
    public AudioClip SwitchMode;
    public AudioClip Skill;
    public AudioClip BuySkill;
    public AudioClip HireSkillTrainer;
    public AudioClip ThophyAppear;
    public AudioClip Promo;

    [Header("Combat")]
    [Header("Pistols")]
    public AudioClip PeaShooter;
    public AudioClip LittleFriend;
    public AudioClip GoBang;
    public AudioClip DocHoliday;
    public AudioClip BlackLabel;
    public AudioClip GoldLabel;
    public AudioClip BlueLabel;
    public AudioClip SmokeWagon;
    public AudioClip MasterK;
    public AudioClip TheDirty;

    [Header("Rifles")]
    public AudioClip RedRyder;
    public AudioClip Ranger;
    public AudioClip Rosco;
    public AudioClip LongPump;
    public AudioClip ThePCR;
    public AudioClip Baller;
    public AudioClip Vasya;
    public AudioClip Hammer;
    public AudioClip Mankiller;
    public AudioClip BlackMamba;

    [Header("Automatic Rifles")]
    public AudioClip Rule303;
    public AudioClip GangstaGutr;
    public AudioClip ThePig;
    public AudioClip BulletDispenser;
    public AudioClip Toaster;
    public AudioClip Reaper;
    public AudioClip LeadSpitter;
    public AudioClip WidowMaker;
    public AudioClip MaDeuce;
    public AudioClip Choppa;

    [Header("Special Guns")]
    public AudioClip ThunderStick;
    public AudioClip SenorGage;
    public AudioClip PestControl;
    public AudioClip Liberator;
    public AudioClip Zook;
    public AudioClip StalinsOrgan;
    public AudioClip Flamethrower;

    [Header("Partner Hero")]
    public AudioClip PartnerHeroAttack;

    [Header("Boosters")]
    public AudioClip DeadshotCharging;
    public AudioClip Deadshot;
    public AudioClip Charging;
    public AudioClip FocusStrike;
    public AudioClip QuickFire;
    public AudioClip Wetwork;

    /// <summary>
    /// Holds the last AudioHandler to run Awake; a second instance would replace it.
    /// </summary>
    static AudioHandler mInstance;
    /// <summary>
    /// Taken from this GameObject in Awake and used by PlaySound; PlaySFX creates its own sources
    /// instead.
    /// </summary>
    AudioSource audioSource;
    /// <summary>
    /// Seconds left before PlaySound accepts another call; it keeps going negative as Update
    /// subtracts frame time.
    /// </summary>
    float soundTimer;

    public static AudioHandler Instance
    {
        get
        {
            return mInstance;
        }
    }

    public override void Awake()
    {
        base.Awake();

        mInstance = this;
        audioSource = GetComponent<AudioSource>();
    }

    public override void Update()
    {
        base.Update();

        soundTimer -= Time.deltaTime;
    }

    public void PlaySFX(ESoundType sfxType, float volume = 1.0f, float minPitch = 1.0f, float maxPitch = 1.0f)
    {
        // Only BoosterCharging has a mapping here; any other type logs an error and plays nothing.
        AudioClip audioClip = GetAudioClipFromName(sfxType);

        if (audioClip == null)
        {
            Debug.LogErrorFormat("Invalid SFX name <b>{0}</b>", sfxType);
            return;
        }

        // A separate object per call lets overlapping sounds keep their own pitch and volume
        // without touching the shared AudioSource.
        GameObject tempAudioPlayer = new GameObject(sfxType + "_SFX");
        AudioSource audioSource = tempAudioPlayer.AddComponent<AudioSource>();
        
        audioSource.clip = audioClip;
        audioSource.volume = volume;
        // With the default range of 1 to 1 the pitch stays at 1.
        audioSource.pitch = Random.Range(minPitch, maxPitch);
        audioSource.Play();
        
        // Pitch changes playback speed, so the lifetime is clip length divided by pitch; e.g. a 2
        // second clip at pitch 1.25 is destroyed after 1.6 seconds.
        Destroy(audioSource.gameObject, audioSource.clip.length / audioSource.pitch);
    }

    AudioClip GetAudioClipFromName(ESoundType sfxType)
    {
        switch (sfxType)
        {
            case ESoundType.BoosterCharging:
                return Charging;
        }
        
        return null;
    }

    public void PlaySound(ESoundType soundType, float volume = 1)
    {
        // Calls made while the timer is 0 or above are dropped silently, so rapid requests of any
        // type share one cooldown.
        if (soundTimer < 0)
        {
            AudioClip audioClip = null;
            // The cooldown restarts before the clip is chosen, so even an unmapped type or an
            // empty clip blocks the next call.
            soundTimer = Constants.SoundPlayTimerValue;

            switch (soundType)
            {
                case ESoundType.HardClick:
                    audioClip = GeneralClick;
                    break;

                case ESoundType.Swipe:
                    audioClip = SwitchMode;
                    break;

                case ESoundType.SkillStartLearning:
                    audioClip = Skill;
                    break;

                case ESoundType.SkillBuy:
                    audioClip = BuySkill;
                    break;

                case ESoundType.TrophyAppear:
                    audioClip = ThophyAppear;
                    break;

                case ESoundType.Promo:
                    audioClip = Promo;
                    break;

                case ESoundType.SoftClick:
                    audioClip = HireSkillTrainer;
                    break;

                // Weapon sounds play only in combat view while the game runs or a trophy
                // notification shows; otherwise the clip stays null and the warning below is
                // logged.
                case ESoundType.HeroAttack:
                    if (RootGame.Instance.CenterState == RootGame.ECenterState.Combat)
                    {
                        if (RootGame.Instance.State == EState.Game ||
                            RootGame.Instance.State == EState.ThophyNotification)
                            audioClip = GetWeaponClip(RootGame.Instance.Hero.SelectedWeaponType);
                    }
                    break;

                case ESoundType.DeadshotCharging:
                    audioClip = DeadshotCharging;
                    break;

                case ESoundType.Deadshot:
                    audioClip = Deadshot;
                    break;

                case ESoundType.FocusStrike:
                    audioClip = FocusStrike;
                    break;

                case ESoundType.QuickFire:
                    audioClip = QuickFire;
                    break;

                case ESoundType.Wetwork:
                    audioClip = Wetwork;
                    break;

                default:
                    Debug.LogWarningFormat("Invalid SFX Type <b>{0}</b>", soundType);
                    break;
            }

            // Unity treats an unassigned clip as false here; PlayOneShot lets clips overlap on the
            // one shared source.
            if(audioClip)
                audioSource.PlayOneShot(audioClip, volume);
            else
                Debug.LogWarning("Set up audio clip before playing.");
        }
    }

    /// <summary>
    /// Returns the firing clip for each weapon type; an unlisted type logs a warning and returns
    /// null.
    /// </summary>
    public AudioClip GetWeaponClip(Weapon.EType type)
    {
        switch (type)
        {
            case Weapon.EType.PeaShooter:
                return PeaShooter;

            case Weapon.EType.LittleFriend:
                return LittleFriend;

            case Weapon.EType.GoBang:
                return GoBang;

            case Weapon.EType.DocHoliday:
                return DocHoliday;

            case Weapon.EType.BlackLabel:
                return BlackLabel;

            case Weapon.EType.GoldLabel:
                return GoldLabel;

            case Weapon.EType.BlueLabel:
                return BlueLabel;

            case Weapon.EType.SmokeWagon:
                return SmokeWagon;

            case Weapon.EType.MasterK:
                return MasterK;

            case Weapon.EType.TheDirty:
                return TheDirty;


            case Weapon.EType.RedRyder:
                return RedRyder;

            case Weapon.EType.Ranger:
                return Ranger;

            case Weapon.EType.Rosco:
                return Rosco;

            case Weapon.EType.LongPump:
                return LongPump;

            case Weapon.EType.ThePCR:
                return ThePCR;

            case Weapon.EType.Baller:
                return Baller;

            case Weapon.EType.Vasya:
                return Vasya;

            case Weapon.EType.Hammer:
                return Hammer;

            case Weapon.EType.Mankiller:
                return Mankiller;

            case Weapon.EType.BlackMamba:
                return BlackMamba;


            case Weapon.EType.Rule303:
                return Rule303;

            case Weapon.EType.GangstaGutr:
                return GangstaGutr;

            case Weapon.EType.ThePig:
                return ThePig;

            case Weapon.EType.BulletDispenser:
                return BulletDispenser;

            case Weapon.EType.Toaster:
                return Toaster;

            case Weapon.EType.Reaper:
                return Reaper;

            case Weapon.EType.LeadSpitter:
                return LeadSpitter;

            case Weapon.EType.WidowMaker:
                return WidowMaker;

            case Weapon.EType.MaDeuce:
                return MaDeuce;

            case Weapon.EType.Choppa:
                return Choppa;


            case Weapon.EType.ThunderStick:
                return ThunderStick;

            case Weapon.EType.SenorGage:
                return SenorGage;

            case Weapon.EType.PestControl:
                return PestControl;

            case Weapon.EType.Liberator:
                return Liberator;

            case Weapon.EType.Zook:
                return Zook;

            case Weapon.EType.StalinsOrgan:
                return StalinsOrgan;

            case Weapon.EType.Flamethrower:
                return Flamethrower;

            default:
                Debug.LogWarningFormat("Invalid SFX Weapon Type <b>{0}</b>", type);
                return null;
        }
    }
}
