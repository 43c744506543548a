/// <summary>
/// Same flow as the achievement trophies, for TrophyTT and "ScrollContentTT". It creates one
/// element per type and seeds trophiesTTList only when the list is empty.
/// </summary>
public class TrophiesTtCreator : GameElementsCreator
{
    public override void Create()
    {
        // This replaces the shared scrollContent, and CreateGameObjects reads it, so it must come
        // before the loop.
        RootGame.Instance.scrollContent = RootGame.Instance.trophiesGo.FindInTree("ScrollContentTT");
        foreach (TrophyTT.EType type in System.Enum.GetValues(typeof(TrophyTT.EType)))
        {
            CreateGameObjects((int)type);
        }
        // UI objects are rebuilt on every call, but the data list is filled only once.
        if (RootGame.Instance.trophiesTTList.Count == 0) {
            foreach (TrophyTT.EType trophyType in System.Enum.GetValues(typeof(TrophyTT.EType)))
            {
                RootGame.Instance.trophiesTTList.Add(new TrophyTT(trophyType));
            }
        }
    }

    protected override void CreateGameObjects(int typeNumb)
    {
        CreateGameElements("EL_", "Trophy", "Trophy_" + (TrophyTT.EType)typeNumb, RootGame.Instance.scrollContent);
    }
}
