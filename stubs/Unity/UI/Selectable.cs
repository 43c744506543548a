// Stand-in for Unity's UnityEngine.UI.Selectable and SpriteState.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public Graphic targetGraphic { get; set; }
        // Unity's scenes point targetGraphic at the Image on the same object; fall back to it when unset.
        public Image image { get => (targetGraphic as Image) ?? GetComponent<Image>(); set => targetGraphic = value; }
        public bool interactable { get; set; } = true;
        public SpriteState spriteState { get; set; }

        // Its own flag and every enabled CanvasGroup above it, as Unity's.
        public bool IsInteractable()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled && !group.interactable)
                    return false;
            }
            return interactable;
        }
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
        public Sprite pressedSprite { get; set; }
        public Sprite disabledSprite { get; set; }
    }
}
