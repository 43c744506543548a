/*
 * Caches the UI parts of the partner skills table from the root game's table object. Awake finds
 * the icon, name, level, damage-per-second and description elements. It also sets the three state
 * colors from hex strings and creates empty lists. Start then finds one row per levelsNeed entry
 * and adds that row's level-need text, description text and state icon to the lists, so all three
 * lists line up by index with levelsNeed. Every pause callback hides the table.
 */
#region Using Statements

using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

#endregion

/// <summary>
/// Skills table of partners.
/// </summary>
public class PartnerSkillsTable : BaseBehaviour
{
    #region Fields

    /// <summary>
    /// Each entry is both a required level and the suffix of a row's object name, so "25" looks up
    /// "UI_Lvl25". The array length sets how many rows are read.
    /// </summary>
    [HideInInspector]
    public string[] levelsNeed = { "10", "25", "50", "100", "200", "400", "600", "800", "1000" };
    public Sprite skillAchievedSpr;                                                             // Skill is Achieved
    public Sprite skillCurrentSpr;                                                              // Skill is Current now
    public Sprite skillUnachievedSpr;                                                           // Skill is Unachieved
    public Color skillAchievedClr;
    public Color skillCurrentClr;
    public Color skillUnachievedClr;

    private GameObject skillsRoot;
    private int SKILLS_COUNT;

    public Image imgIcon { get; set; }
    public Text txtName { get; set; }                        // Name
    public Text txtLevel { get; set; }                       // Partner level     
    public Text txtDps { get; set; }                         // Partner damage per second
    public Text txtDescription { get; set; }                 // Current skill description
    public List<Text> txtLevelNeedList { get; set; }         // Table of needed level for skills to activate
    public List<Text> txtDescriptionList { get; set; }       // Table of future skill descriptions
    public List<Image> imgIconList { get; set; }             // Skill achieved state Image

    #endregion // Fields

    #region BaseBehaviour

    public override void Awake()
    {
        base.Awake();

        var go = RootGame.Instance.partnerSkillsTableGo;

        imgIcon = go.FindInTree<Image>("IMG_IconContent");

        txtLevelNeedList = new List<Text>();
        txtDescriptionList = new List<Text>();
        imgIconList = new List<Image>();

        txtName = go.FindInTree<Text>("TXT_Name");
        txtLevel = go.FindInTree<Text>("TXT_Level");
        txtDps = go.FindInTree<Text>("TXT_DamagePerSec");
        txtDescription = go.FindInTree<Text>("TXT_Description");

        // Start searches for every row under this object, so it must be found here in Awake.
        skillsRoot = go.FindInTree("UI_Skills");

        // The row count is fixed from levelsNeed here. The color assignments below replace any
        // colors set on the public fields.
        SKILLS_COUNT = levelsNeed.Length;

        // Colors
        skillAchievedClr = GameElement.HexToColor32("B60101");
        skillCurrentClr = GameElement.HexToColor32("6B2B06");
        skillUnachievedClr = GameElement.HexToColor32("976E3E");
    }

    public override void Start()
    {
        base.Start();
        // The lists are filled only in Start, so code that reads them earlier sees them empty.
        for (int i = 0; i < SKILLS_COUNT; i++)
        {
            GameObject skillGo = skillsRoot.FindInTree("UI_Lvl" + levelsNeed[i]);
            txtLevelNeedList.Add(skillGo.FindInTree<Text>("TXT_LevelNeed"));
            txtDescriptionList.Add(skillGo.FindInTree<Text>("TXT_Description"));
            imgIconList.Add(skillGo.FindInTree<Image>("IMG_StateIcon"));
        }
    }

    public override void OnApplicationPause(bool paused)
    {
        base.OnApplicationPause(paused);

        // Runs on both pause and resume, since the flag is not checked.
        gameObject.SetActive(false);
    }
    #endregion // BaseBehaviour
}
