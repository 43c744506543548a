// Stand-in for Unity's UnityEngine.UI.ScrollRect.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
        public bool vertical { get; set; } = true;
        /// <summary>
        /// Moves no content here, unlike Unity's.
        /// </summary>
        public float verticalNormalizedPosition { get; set; } = 1f;
    }
}
