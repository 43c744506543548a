// Stand-in for Unity's UnityEngine.EventSystems.EventSystem.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        /// <summary>
        /// Always null here; Unity's tracks the selection.
        /// </summary>
        public GameObject currentSelectedGameObject { get; }

        protected void OnEnable()
        {
            current = this;
        }

        protected void OnDisable()
        {
            if (current == this)
                current = null;
        }
    }
}
