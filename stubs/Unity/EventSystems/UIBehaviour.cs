// Stand-in for Unity's UnityEngine.EventSystems.UIBehaviour.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}
