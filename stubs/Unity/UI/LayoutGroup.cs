// Stand-in for Unity's UnityEngine.UI.LayoutGroup and its horizontal/vertical groups.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Places no children here, unlike Unity's layout groups.
    /// </summary>
    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset(0, 0, 0, 0);
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
