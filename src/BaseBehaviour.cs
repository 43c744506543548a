/*
 * Common base for the game's components, combining an action event, overridable Unity callbacks
 * and shared display helpers. Components raise OnAction through Notify, and listeners attach their
 * HandleOnAction override to another component's OnAction, so messages flow from the raiser to
 * every subscriber as EMessage plus up to two data objects. The empty virtual callbacks let
 * subclasses override Unity messages and chain to base. ChangeResourceAmountFormat turns large
 * doubles into short suffixed strings, and GetAmountFromPrefix maps those same suffixes back to
 * multipliers. Static helpers format seconds as hours:minutes:seconds and switch batches of
 * GameObjects on or off.
 */
using System;
using System.Text;
using UnityEngine;

public class BaseBehaviour : MonoBehaviour
{
    /// <summary>
    /// Raised only by the Notify overloads; subscribers receive the sender and a GameActionArgs
    /// carrying the message and data.
    /// </summary>
    public event GameActionHandler OnAction;

    /// <summary>
    /// World-space position of this component's transform, read and written straight through
    /// transform.position with no caching.
    /// </summary>
    public Vector3 Position
    {
        get { return transform.position; }
        set { transform.position = value; }
    }

    /// <summary>
    /// Raises OnAction with this component as sender; with no subscribers nothing happens and no
    /// GameActionArgs is created.
    /// </summary>
    public void Notify(EMessage message, object data = null, object data2 = null)
    {
        // The null check is what makes Notify a no-op before anyone subscribes; invoking a null
        // event would throw NullReferenceException.
        if (OnAction != null)
        {
            // Subscribers run synchronously on this call, so any work they do finishes before
            // Notify returns.
            OnAction(this, new GameActionArgs(message, data, data2));
        }
    }

    /// <summary>
    /// Same as the other overload but lets the caller pass any object as sender, so a component can
    /// raise the event on behalf of another.
    /// </summary>
    public void Notify(object sender, EMessage message, object data = null, object data2 = null)
    {
        if (OnAction != null)
        {
            OnAction(sender, new GameActionArgs(message, data, data2));
        }
    }

    /// <summary>
    /// Empty virtual Unity messages; because they are declared here, Unity finds and calls them on
    /// every derived component, and overrides are expected to call base as the subclasses in this
    /// program do.
    /// </summary>
    public virtual void Awake() { }

    public virtual void OnEnable() { }

    public virtual void OnDisable() { }

    public virtual void Start() { }

    public virtual void Update() { }

    public virtual void FixedUpdate() { }

    public virtual void LateUpdate() { }

    /// <summary>
    /// Physics callbacks; Unity invokes these only when the object has a collider and the physics
    /// setup produces contacts or trigger overlaps.
    /// </summary>
    public virtual void OnCollisionEnter(Collision collision) { }

    public virtual void OnCollisionStay(Collision collision) { }

    public virtual void OnCollisionExit(Collision collision) { }
    
    public virtual void OnTriggerEnter(Collider other) { }

    public virtual void OnTriggerStay(Collider other) { }

    public virtual void OnTriggerExit(Collider other) { }

    /// <summary>
    /// Receives true when the application is paused and false when it resumes.
    /// </summary>
    public virtual void OnApplicationPause(bool paused) { }

    public virtual void OnApplicationQuit() { }
    
    /// <summary>
    /// Not a Unity message; it only runs when other code calls it with a GameObject.
    /// </summary>
    public virtual void OnProcessUI(GameObject go) { }

    /// <summary>
    /// Matches the OnAction handler signature so subclasses can subscribe it with OnAction +=
    /// HandleOnAction and switch on e.Message.
    /// </summary>
    public virtual void HandleOnAction(object sender, GameActionArgs e) { }

    /// <summary>
    /// Splits a PascalCase name into words by inserting a space before an uppercase letter that
    /// follows a non-uppercase one, or before a digit that follows a non-digit. For example,
    /// "MiniBossBattleStarted" gives "MINI BOSS BATTLE STARTED", "Level10" gives "LEVEL 10", and
    /// runs of capitals stay together, so "UIPanel" stays "UIPANEL". An empty source returns an
    /// empty string, while a null source throws when Length is read.
    /// </summary>
    public string GetElementNameFromEnum(string source, bool toUpper = true)
    {
        var builder = new StringBuilder();

        for (int i = 0; i < source.Length; i++)
        {
            // The first character has no predecessor to compare against, so it never gets a
            // leading space.
            if (i > 0)
            { 
                // Comparing with the previous character keeps runs of capitals and multi-digit
                // numbers together, so a break only falls at the start of each run.
                if ((char.IsUpper(source[i]) && !char.IsUpper(source[i - 1])) || 
                (char.IsDigit(source[i]) && !char.IsDigit(source[i - 1])))
                {
                    builder.Append(' ');
                }
            }

            builder.Append(source[i]);
        }

        // Case is changed only after splitting, because uppercasing first would remove the
        // lowercase-to-uppercase boundaries the loop relies on.
        return toUpper ? builder.ToString().ToUpper() : builder.ToString();
    }

    /// <summary>
    /// Shortens large numbers by dividing by the largest listed threshold the amount reaches and
    /// appending its suffix with two decimals. Thresholds are tested from the largest down, so the
    /// first match wins; for example, 1,234,567 skips everything above 1e6 and becomes 1.234567,
    /// shown as "1.23m". Amounts below 1e3, including negatives and NaN, fall through every test.
    /// </summary>
    public string ChangeResourceAmountFormat(double amount, string formatStr = "0")
    {
        // Computed first as the fallback; formatStr only affects amounts under 1e3, so -5000 with
        // the default "0" stays "-5000".
        string upResourceAmount = amount.ToString(formatStr);

        // Top of the ladder, so anything from 1e306 up to double's maximum gets the "du" suffix.
        if (amount >= 1e306)
        {
            upResourceAmount = (amount / 1e306).ToString("0.00") + "du";
        }
        else if (amount >= 1e303)
        {
            upResourceAmount = (amount / 1e303).ToString("0.00") + "dt";
        }
        else if (amount >= 1e300)
        {
            upResourceAmount = (amount / 1e300).ToString("0.00") + "ds";
        }
        else if (amount >= 1e297)
        {
            upResourceAmount = (amount / 1e297).ToString("0.00") + "dr";
        }
        else if (amount >= 1e294)
        {
            upResourceAmount = (amount / 1e294).ToString("0.00") + "dq";
        }
        else if (amount >= 1e291)
        {
            upResourceAmount = (amount / 1e291).ToString("0.00") + "dp";
        }
        else if (amount >= 1e288)
        {
            upResourceAmount = (amount / 1e288).ToString("0.00") + "do";
        }
        else if (amount >= 1e285)
        {
            upResourceAmount = (amount / 1e285).ToString("0.00") + "dn";
        }
        else if (amount >= 1e282)
        {
            upResourceAmount = (amount / 1e282).ToString("0.00") + "dm";
        }
        else if (amount >= 1e279)
        {
            upResourceAmount = (amount / 1e279).ToString("0.00") + "dl";
        }
        else if (amount >= 1e276)
        {
            upResourceAmount = (amount / 1e276).ToString("0.00") + "dk";
        }
        else if (amount >= 1e273)
        {
            upResourceAmount = (amount / 1e273).ToString("0.00") + "dj";
        }
        else if (amount >= 1e270)
        {
            upResourceAmount = (amount / 1e270).ToString("0.00") + "di";
        }
        else if (amount >= 1e267)
        {
            upResourceAmount = (amount / 1e267).ToString("0.00") + "dh";
        }
        else if (amount >= 1e264)
        {
            upResourceAmount = (amount / 1e264).ToString("0.00") + "dg";
        }
        else if (amount >= 1e261)
        {
            upResourceAmount = (amount / 1e261).ToString("0.00") + "df";
        }
        else if (amount >= 1e258)
        {
            upResourceAmount = (amount / 1e258).ToString("0.00") + "de";
        }
        else if (amount >= 1e255)
        {
            upResourceAmount = (amount / 1e255).ToString("0.00") + "dd";
        }
        else if (amount >= 1e252)
        {
            upResourceAmount = (amount / 1e252).ToString("0.00") + "dc";
        }
        else if (amount >= 1e249)
        {
            upResourceAmount = (amount / 1e249).ToString("0.00") + "db";
        }
        else if (amount >= 1e246)
        {
            upResourceAmount = (amount / 1e246).ToString("0.00") + "da";
        }
        else if (amount >= 1e243)
        {
            upResourceAmount = (amount / 1e243).ToString("0.00") + "cz";
        }
        else if (amount >= 1e240)
        {
            upResourceAmount = (amount / 1e240).ToString("0.00") + "cy";
        }
        else if (amount >= 1e237)
        {
            upResourceAmount = (amount / 1e237).ToString("0.00") + "cx";
        }
        else if (amount >= 1e234)
        {
            upResourceAmount = (amount / 1e234).ToString("0.00") + "cw";
        }
        else if (amount >= 1e231)
        {
            upResourceAmount = (amount / 1e231).ToString("0.00") + "cv";
        }
        else if (amount >= 1e228)
        {
            upResourceAmount = (amount / 1e228).ToString("0.00") + "cu";
        }
        else if (amount >= 1e225)
        {
            upResourceAmount = (amount / 1e225).ToString("0.00") + "ct";
        }
        else if (amount >= 1e222)
        {
            upResourceAmount = (amount / 1e222).ToString("0.00") + "cs";
        }
        else if (amount >= 1e219)
        {
            upResourceAmount = (amount / 1e219).ToString("0.00") + "cr";
        }
        else if (amount >= 1e216)
        {
            upResourceAmount = (amount / 1e216).ToString("0.00") + "cq";
        }
        else if (amount >= 1e213)
        {
            upResourceAmount = (amount / 1e213).ToString("0.00") + "cp";
        }
        else if (amount >= 1e210)
        {
            upResourceAmount = (amount / 1e210).ToString("0.00") + "co";
        }
        else if (amount >= 1e207)
        {
            upResourceAmount = (amount / 1e207).ToString("0.00") + "cn";
        }
        else if (amount >= 1e204)
        {
            upResourceAmount = (amount / 1e204).ToString("0.00") + "cm";
        }
        else if (amount >= 1e201)
        {
            upResourceAmount = (amount / 1e201).ToString("0.00") + "cl";
        }
        else if (amount >= 1e198)
        {
            upResourceAmount = (amount / 1e198).ToString("0.00") + "ck";
        }
        else if (amount >= 1e195)
        {
            upResourceAmount = (amount / 1e195).ToString("0.00") + "cj";
        }
        else if (amount >= 1e192)
        {
            upResourceAmount = (amount / 1e192).ToString("0.00") + "ci";
        }
        else if (amount >= 1e189)
        {
            upResourceAmount = (amount / 1e189).ToString("0.00") + "ch";
        }
        else if (amount >= 1e186)
        {
            upResourceAmount = (amount / 1e186).ToString("0.00") + "cg";
        }
        else if (amount >= 1e183)
        {
            upResourceAmount = (amount / 1e183).ToString("0.00") + "cf";
        }
        else if (amount >= 1e180)
        {
            upResourceAmount = (amount / 1e180).ToString("0.00") + "ce";
        }
        else if (amount >= 1e177)
        {
            upResourceAmount = (amount / 1e177).ToString("0.00") + "cd";
        }
        else if (amount >= 1e174)
        {
            upResourceAmount = (amount / 1e174).ToString("0.00") + "cc";
        }
        else if (amount >= 1e171)
        {
            upResourceAmount = (amount / 1e171).ToString("0.00") + "cb";
        }
        else if (amount >= 1e168)
        {
            upResourceAmount = (amount / 1e168).ToString("0.00") + "ca";
        }
        else if (amount >= 1e165)
        {
            upResourceAmount = (amount / 1e165).ToString("0.00") + "bz";
        }
        else if (amount >= 1e162)
        {
            upResourceAmount = (amount / 1e162).ToString("0.00") + "by";
        }
        else if (amount >= 1e159)
        {
            upResourceAmount = (amount / 1e159).ToString("0.00") + "bx";
        }
        else if (amount >= 1e156)
        {
            upResourceAmount = (amount / 1e156).ToString("0.00") + "bw";
        }
        else if (amount >= 1e153)
        {
            upResourceAmount = (amount / 1e153).ToString("0.00") + "bv";
        }
        else if (amount >= 1e150)
        {
            upResourceAmount = (amount / 1e150).ToString("0.00") + "bu";
        }
        else if (amount >= 1e147)
        {
            upResourceAmount = (amount / 1e147).ToString("0.00") + "bt";
        }
        else if (amount >= 1e144)
        {
            upResourceAmount = (amount / 1e144).ToString("0.00") + "bs";
        }
        else if (amount >= 1e141)
        {
            upResourceAmount = (amount / 1e141).ToString("0.00") + "br";
        }
        else if (amount >= 1e138)
        {
            upResourceAmount = (amount / 1e138).ToString("0.00") + "bq";
        }
        else if (amount >= 1e135)
        {
            upResourceAmount = (amount / 1e135).ToString("0.00") + "bp";
        }
        else if (amount >= 1e132)
        {
            upResourceAmount = (amount / 1e132).ToString("0.00") + "bo";
        }
        else if (amount >= 1e129)
        {
            upResourceAmount = (amount / 1e129).ToString("0.00") + "bn";
        }
        else if (amount >= 1e126)
        {
            upResourceAmount = (amount / 1e126).ToString("0.00") + "bm";
        }
        else if (amount >= 1e123)
        {
            upResourceAmount = (amount / 1e123).ToString("0.00") + "bl";
        }
        else if (amount >= 1e120)
        {
            upResourceAmount = (amount / 1e120).ToString("0.00") + "bk";
        }
        else if (amount >= 1e117)
        {
            upResourceAmount = (amount / 1e117).ToString("0.00") + "bj";
        }
        else if (amount >= 1e114)
        {
            upResourceAmount = (amount / 1e114).ToString("0.00") + "bi";
        }
        else if (amount >= 1e111)
        {
            upResourceAmount = (amount / 1e111).ToString("0.00") + "bh";
        }
        else if (amount >= 1e108)
        {
            upResourceAmount = (amount / 1e108).ToString("0.00") + "bg";
        }
        else if (amount >= 1e105)
        {
            upResourceAmount = (amount / 1e105).ToString("0.00") + "bf";
        }
        else if (amount >= 1e102)
        {
            upResourceAmount = (amount / 1e102).ToString("0.00") + "be";
        }
        else if (amount >= 1e100)
        {
            upResourceAmount = (amount / 1e100).ToString("0.00") + "bd";
        }
        else if (amount >= 1e99)
        {
            upResourceAmount = (amount / 1e99).ToString("0.00") + "bc";
        }
        else if (amount >= 1e96)
        {
            upResourceAmount = (amount / 1e96).ToString("0.00") + "bb";
        }
        else if (amount >= 1e93)
        {
            upResourceAmount = (amount / 1e93).ToString("0.00") + "ba";
        }
        else if (amount >= 1e90)
        {
            upResourceAmount = (amount / 1e90).ToString("0.00") + "az";
        }
        else if (amount >= 1e87)
        {
            upResourceAmount = (amount / 1e87).ToString("0.00") + "ay";
        }
        else if (amount >= 1e84)
        {
            upResourceAmount = (amount / 1e84).ToString("0.00") + "ax";
        }
        else if (amount >= 1e81)
        {
            upResourceAmount = (amount / 1e81).ToString("0.00") + "aw";
        }
        else if (amount >= 1e78)
        {
            upResourceAmount = (amount / 1e78).ToString("0.00") + "av";
        }
        else if (amount >= 1e75)
        {
            upResourceAmount = (amount / 1e75).ToString("0.00") + "au";
        }
        else if (amount >= 1e72)
        {
            upResourceAmount = (amount / 1e72).ToString("0.00") + "at";
        }
        else if (amount >= 1e69)
        {
            upResourceAmount = (amount / 1e69).ToString("0.00") + "as";
        }
        else if (amount >= 1e66)
        {
            upResourceAmount = (amount / 1e66).ToString("0.00") + "ar";
        }
        else if (amount >= 1e63)
        {
            upResourceAmount = (amount / 1e63).ToString("0.00") + "aq";
        }
        else if (amount >= 1e60)
        {
            upResourceAmount = (amount / 1e60).ToString("0.00") + "ap";
        }
        else if (amount >= 1e57)
        {
            upResourceAmount = (amount / 1e57).ToString("0.00") + "ao";
        }
        else if (amount >= 1e54)
        {
            upResourceAmount = (amount / 1e54).ToString("0.00") + "an";
        }
        else if (amount >= 1e51)
        {
            upResourceAmount = (amount / 1e51).ToString("0.00") + "am";
        }
        else if (amount >= 1e48)
        {
            upResourceAmount = (amount / 1e48).ToString("0.00") + "al";
        }
        else if (amount >= 1e45)
        {
            upResourceAmount = (amount / 1e45).ToString("0.00") + "ak";
        }
        else if (amount >= 1e42)
        {
            upResourceAmount = (amount / 1e42).ToString("0.00") + "aj";
        }
        else if (amount >= 1e39)
        {
            upResourceAmount = (amount / 1e39).ToString("0.00") + "ai";
        }
        else if (amount >= 1e36)
        {
            upResourceAmount = (amount / 1e36).ToString("0.00") + "ah";
        }
        else if (amount >= 1e33)
        {
            upResourceAmount = (amount / 1e33).ToString("0.00") + "ag";
        }
        else if (amount >= 1e30)
        {
            upResourceAmount = (amount / 1e30).ToString("0.00") + "af";
        }
        else if (amount >= 1e27)
        {
            upResourceAmount = (amount / 1e27).ToString("0.00") + "ae";
        }
        else if (amount >= 1e24)
        {
            upResourceAmount = (amount / 1e24).ToString("0.00") + "ad";
        }
        else if (amount >= 1e21)
        {
            upResourceAmount = (amount / 1e21).ToString("0.00") + "ac";
        }
        else if (amount >= 1e18)
        {
            upResourceAmount = (amount / 1e18).ToString("0.00") + "ab";
        }
        else if (amount >= 1e15)
        {
            // Beyond "t", the suffixes run as two-letter codes from "aa" upward, so 5e15 becomes
            // "5.00aa".
            upResourceAmount = (amount / 1e15).ToString("0.00") + "aa";
        }
        else if (amount >= 1e12)
        {
            upResourceAmount = (amount / 1e12).ToString("0.00") + "t";
        }
        else if (amount >= 1e9)
        {
            upResourceAmount = (amount / 1e9).ToString("0.00") + "b";
        }
        else if (amount >= 1e6)
        {
            upResourceAmount = (amount / 1e6).ToString("0.00") + "m";
        }
        else if (amount >= 1e3)
        {
            // Lowest tier, where 1500 becomes "1.50k"; each divided value is formatted with
            // "0.00", which uses the current culture's decimal separator.
            upResourceAmount = (amount / 1e3).ToString("0.00") + "k";
        }

        // The result is either the formatStr fallback or one suffixed value, since only the first
        // matching branch runs.
        return upResourceAmount;
    }

    /// <summary>
    /// Looks up the multiplier for a suffix produced by ChangeResourceAmountFormat, so "m" gives
    /// 1e6 and "aa" gives 1e15; a value shown as "1.23m" maps back to about 1.23 times 1e6. The
    /// comparison is exact and case-sensitive, so "K" does not match "k".
    /// </summary>
    public static double GetAmountFromPrefix(string prefix)
    {
        // The one-letter suffixes are checked first, and each test returns immediately on a match.
        if (prefix == "k") return 1e3;
        if (prefix == "m") return 1e6;
        if (prefix == "b") return 1e9;
        if (prefix == "t") return 1e12;

        if (prefix == "aa") return 1e15;
        if (prefix == "ab") return 1e18;
        if (prefix == "ac") return 1e21;
        if (prefix == "ad") return 1e24;
        if (prefix == "ae") return 1e27;
        if (prefix == "af") return 1e30;
        if (prefix == "ag") return 1e33;
        if (prefix == "ah") return 1e36;
        if (prefix == "ai") return 1e39;
        if (prefix == "aj") return 1e42;
        if (prefix == "ak") return 1e45;
        if (prefix == "al") return 1e48;
        if (prefix == "am") return 1e51;
        if (prefix == "an") return 1e54;
        if (prefix == "ao") return 1e57;
        if (prefix == "ap") return 1e60;
        if (prefix == "aq") return 1e63;
        if (prefix == "ar") return 1e66;
        if (prefix == "as") return 1e69;
        if (prefix == "at") return 1e72;
        if (prefix == "au") return 1e75;
        if (prefix == "av") return 1e78;
        if (prefix == "aw") return 1e81;
        if (prefix == "ax") return 1e84;
        if (prefix == "ay") return 1e87;
        if (prefix == "az") return 1e90;

        if (prefix == "ba") return 1e93;
        if (prefix == "bb") return 1e96;
        if (prefix == "bc") return 1e99;
        if (prefix == "bd") return 1e100;
        if (prefix == "be") return 1e102;
        if (prefix == "bf") return 1e105;
        if (prefix == "bg") return 1e108;
        if (prefix == "bh") return 1e111;
        if (prefix == "bi") return 1e114;
        if (prefix == "bj") return 1e117;
        if (prefix == "bk") return 1e120;
        if (prefix == "bl") return 1e123;
        if (prefix == "bm") return 1e126;
        if (prefix == "bn") return 1e129;
        if (prefix == "bo") return 1e132;
        if (prefix == "bp") return 1e135;
        if (prefix == "bq") return 1e138;
        if (prefix == "br") return 1e141;
        if (prefix == "bs") return 1e144;
        if (prefix == "bt") return 1e147;
        if (prefix == "bu") return 1e150;
        if (prefix == "bv") return 1e153;
        if (prefix == "bw") return 1e156;
        if (prefix == "bx") return 1e159;
        if (prefix == "by") return 1e162;
        if (prefix == "bz") return 1e165;

        if (prefix == "ca") return 1e168;
        if (prefix == "cb") return 1e171;
        if (prefix == "cc") return 1e174;
        if (prefix == "cd") return 1e177;
        if (prefix == "ce") return 1e180;
        if (prefix == "cf") return 1e183;
        if (prefix == "cg") return 1e186;
        if (prefix == "ch") return 1e189;
        if (prefix == "ci") return 1e192;
        if (prefix == "cj") return 1e195;
        if (prefix == "ck") return 1e198;
        if (prefix == "cl") return 1e201;
        if (prefix == "cm") return 1e204;
        if (prefix == "cn") return 1e207;
        if (prefix == "co") return 1e210;
        if (prefix == "cp") return 1e213;
        if (prefix == "cq") return 1e216;
        if (prefix == "cr") return 1e219;
        if (prefix == "cs") return 1e222;
        if (prefix == "ct") return 1e225;
        if (prefix == "cu") return 1e228;
        if (prefix == "cv") return 1e231;
        if (prefix == "cw") return 1e234;
        if (prefix == "cx") return 1e237;
        if (prefix == "cy") return 1e240;
        if (prefix == "cz") return 1e243;

        if (prefix == "da") return 1e246;
        if (prefix == "db") return 1e249;
        if (prefix == "dc") return 1e252;
        if (prefix == "dd") return 1e255;
        if (prefix == "de") return 1e258;
        if (prefix == "df") return 1e261;
        if (prefix == "dg") return 1e264;
        if (prefix == "dh") return 1e267;
        if (prefix == "di") return 1e270;
        if (prefix == "dj") return 1e273;
        if (prefix == "dk") return 1e276;
        if (prefix == "dl") return 1e279;
        if (prefix == "dm") return 1e282;
        if (prefix == "dn") return 1e285;
        if (prefix == "do") return 1e288;
        if (prefix == "dp") return 1e291;
        if (prefix == "dq") return 1e294;
        if (prefix == "dr") return 1e297;
        if (prefix == "ds") return 1e300;
        if (prefix == "dt") return 1e303;
        if (prefix == "du") return 1e306;

        // Zero means the prefix was not recognized, which covers null, empty and uppercase input;
        // multiplying by this result yields zero rather than throwing.
        return 0;
    }

    /// <summary>
    /// Formats a duration as hours:minutes:seconds with hours taken from TotalHours, so days fold
    /// into the hour count; for example, 90061 seconds (1 day, 1 hour, 1 minute, 1 second) gives
    /// "25:01:01". TimeSpan.FromSeconds throws for NaN or values outside TimeSpan's range.
    /// </summary>
    public static string GetCorrectTimeFormat(double sourceSeconds)
    {
        TimeSpan t = TimeSpan.FromSeconds(sourceSeconds);
        // The cast truncates fractional hours rather than rounding, while Minutes and Seconds are
        // the remainder components, each below 60.
        return string.Format("{0:00}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds);
    }

    /// <summary>
    /// Passing no arguments does nothing, but a null array element throws when SetActive is called
    /// on it.
    /// </summary>
    public static void ActivateGameObjects(params GameObject[] gameObjects)
    {
        for (int i = 0; i < gameObjects.Length; i++)
        {
            gameObjects[i].SetActive(true);
        }
    }

    /// <summary>
    /// Mirror of ActivateGameObjects that sets each object inactive instead.
    /// </summary>
    public static void DeactivateGameObjects(params GameObject[] gameObjects)
    {
        for (int i = 0; i < gameObjects.Length; i++)
        {
            gameObjects[i].SetActive(false);
        }
    }

    /// <summary>
    /// Takes the state as the first parameter because params must come last, so one call can switch
    /// any number of objects either way.
    /// </summary>
    public static void SetGameObjectsActiveState(bool state, params GameObject[] gameObjects)
    {
        for (int i = 0; i < gameObjects.Length; i++)
        {
            gameObjects[i].SetActive(state);
        }
    }
}
