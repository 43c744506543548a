/*
 * Handles the skill trainer buttons and hiring. Trainers live in the root game's list at the
 * integer value of their EType. A hire button charges experience, hires the trainer and, if its
 * skill is on and idle, starts learning; it then plays a sound, notifies and sends an analytics
 * event. Info and exit buttons switch trainer states. CheckHired starts learning for owned
 * trainers whose skill is on and idle. Static helpers return trainers from info to normal and
 * report whether every trainer is owned.
 */
#region Using Statements

using System.Collections.Generic;

using UnityEngine;

#endregion

/// <summary>
/// Skill trainers manager.
/// </summary>
public class SkillTrainersManager : GameElementsManager
{
    #region Fields

    private List<SkillTrainer> sTrainList;

    #endregion // Fields

    #region BaseBehaviour

    public override void Awake()
    {
        base.Awake();

        // This holds a reference to the root game's own list, so changes made through either are
        // shared.
        sTrainList = RootGame.Instance.sTrainList;
    }

    public override void Start()
    {
        base.Start();

        RootGame.Instance.OnAction += HandleOnAction;
    }

    private void HandleOnAction(object sender, GameActionArgs e){}
    #endregion // BaseBehaviour

    #region GameElementsManager

    public override void CheckHired()
    {
        base.CheckHired();

        // Each enum value cast to int is used as a list index, so the EType values must match the
        // trainer positions in sTrainList.
        foreach (SkillTrainer.EType type in System.Enum.GetValues(typeof(SkillTrainer.EType)))
        {
            SkillTrainer skillTrainer = sTrainList[(int)type];

            if (skillTrainer.isOwned && skillTrainer.skill.State == Skill.EState.On && !skillTrainer.skill.isLearning)
                skillTrainer.skill.StartLearning();

            // Plays one click for each owned trainer whose object is active, so a single call can
            // play several sounds.
            if (RootGame.Instance.sTrainList[(int)type].isOwned && RootGame.Instance.sTrainList[(int)type].skillTrainerGo.activeSelf)
                AudioHandler.Instance.PlaySound(ESoundType.SoftClick);
        }
    }

    public override void OnProcessUI(GameObject go)
    {
        base.OnProcessUI(go);

        foreach (SkillTrainer.EType type in System.Enum.GetValues(typeof(SkillTrainer.EType)))
        {
            SkillTrainer skillTrainer = sTrainList[(int)type];

            // The button name is "BTN_" + the enum name + "Hire". A hire needs the trainer not yet
            // owned and enough experience, and the experience is deducted before Hire runs.
            if (go.name == ("BTN_" + type + "Hire") && !skillTrainer.isOwned && RootGame.Instance.Exp >= skillTrainer.ExpNeedToHire)
            {
                RootGame.Instance.Exp -= skillTrainer.ExpNeedToHire;
                skillTrainer.Hire();

                // isOwned is read after Hire, so learning starts only if Hire actually marked the
                // trainer owned.
                if (skillTrainer.skill.State == Skill.EState.On && !skillTrainer.skill.isLearning && skillTrainer.isOwned)
                    skillTrainer.skill.StartLearning();

                AudioHandler.Instance.PlaySound(ESoundType.SoftClick);
                RootGame.Instance.Notify(EMessage.SkillTrainerHired, skillTrainer);

                AnalyticsEvents.Send("skill_trainer_hire", new string[] { "skill_trainer_name", "skill_name" }, 
                    new object[] { skillTrainer.Type, skillTrainer.skill.Type });
            }
            // Info buttons respond only while the tutorial allows it.
            if (go.name == "BTN_" + type + "Skills" && Tutorial.IsSkillTrainersInfoButtonsInteractable)
            {
                Debug.Log("<b>SkillTrainer =</b>" + skillTrainer.Type);
                skillTrainer.State = SkillTrainer.EState.Info;
                AudioHandler.Instance.PlaySound(ESoundType.HardClick);
            }
            // The exit check does not depend on type. One exit click sets every trainer to Normal
            // and plays the hard click once per trainer.
            if (go.name == ("BTN_Exit"))
            {
                skillTrainer.State = SkillTrainer.EState.Normal;
                AudioHandler.Instance.PlaySound(ESoundType.HardClick);
            }
        }
    }
    #endregion // GameElementsManager

    #region Methods (static)

    public static void DeactivateSkillTables()
    {
        // The loop runs up to the skill count while indexing sTrainList, so the trainer list must
        // hold at least that many entries.
        for (int i = 0; i < RootGame.Instance.SKILLS_COUNT; i++)
        {
            SkillTrainer skillTrainer = RootGame.Instance.sTrainList[i];

            if (skillTrainer.State == SkillTrainer.EState.Info)
                skillTrainer.State = SkillTrainer.EState.Normal;
        }
    }

    #endregion // Methods (static)

    #region Properties (static)

    public static bool IsAllSkillTrainersHired
    {
        get
        {
            // Returns false at the first trainer not owned. It returns true when the count is
            // zero.
            for (int i = 0; i < RootGame.Instance.SKILL_TRAINERS_COUNT; i++)
            {
                if (!RootGame.Instance.sTrainList[i].isOwned)
                    return false;
            }

            return true;
        }
    }

    #endregion // Properties (static)
}
