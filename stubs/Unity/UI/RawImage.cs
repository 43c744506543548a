// Stand-in for Unity's UnityEngine.UI.RawImage.
namespace UnityEngine.UI
{
    public class RawImage : MaskableGraphic
    {
        public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
    }
}
