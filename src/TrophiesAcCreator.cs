/// <summary>
/// Builds the achievement-trophy UI. It points the shared RootGame.Instance.scrollContent at
/// "ScrollContentAC" and creates one element per TrophyAC.EType. It fills trophiesACList with one
/// TrophyAC per type only when the list is empty, so existing data is kept.
/// </summary>
public class TrophiesAcCreator : GameElementsCreator
{
    public override void Create()
    {
        var scroll = RootGame.Instance.trophiesGo.FindInTree("Scroll");
        // CreateGameObjects parents elements under scrollContent, so this must be set before the
        // loop.
        RootGame.Instance.scrollContent = RootGame.Instance.trophiesGo.FindInTree("ScrollContentAC");
        foreach (TrophyAC.EType type in System.Enum.GetValues(typeof(TrophyAC.EType)))
        {
            CreateGameObjects((int)type);
        }
        if (RootGame.Instance.trophiesACList.Count == 0)
        {
            foreach (TrophyAC.EType trophyType in System.Enum.GetValues(typeof(TrophyAC.EType)))
            {
                RootGame.Instance.trophiesACList.Add(new TrophyAC(trophyType));
            }
        }
    }

    protected override void CreateGameObjects(int typeNumb)
    {
        // Each element is named "Trophy_" plus the enum member name.
        CreateGameElements("EL_", "Trophy", "Trophy_" + (TrophyAC.EType)typeNumb, RootGame.Instance.scrollContent);
    }
}
