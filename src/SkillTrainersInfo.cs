/*
 * Holds the icon image and three texts of the skill trainer info panel. Awake looks them up by
 * name under RootGame's skillTrainersInfoGo, and the public properties let other code read or
 * replace them.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillTrainersInfo : BaseBehaviour
{
    public SkillTrainersInfo() : base() { }

    public Image imgIcon {get;set;}
    public Text txtName { get; set; }
    public Text txtSkill { get; set; }
    public Text txtDescription { get; set; }
  
    //----------------------------------------------------------
    public override void Awake ()
	{
		base.Awake();

        // The search runs on the shared panel object rather than on this component's own
        // GameObject, so it depends on RootGame being ready during Awake.
        GameObject skillTrainersInfoGo = RootGame.Instance.skillTrainersInfoGo;

        imgIcon = skillTrainersInfoGo.FindInTree<Image>("IMG_IconContent");
        txtName = skillTrainersInfoGo.FindInTree<Text>("TXT_Name");
        txtSkill = skillTrainersInfoGo.FindInTree<Text>("TXT_Skill");
        txtDescription = skillTrainersInfoGo.FindInTree<Text>("TXT_Description");
    }
}
