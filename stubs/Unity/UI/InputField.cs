// Stand-in for Unity's UnityEngine.UI.InputField.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        string m_Text = "";

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public int characterLimit { get; set; }

        // As in Unity: the value is cut to characterLimit and onValueChanged fires when it changes.
        public string text
        {
            get => m_Text;
            set
            {
                value = value ?? "";
                if (characterLimit > 0 && value.Length > characterLimit)
                    value = value.Substring(0, characterLimit);
                if (value == m_Text)
                    return;
                m_Text = value;
                onValueChanged.Invoke(m_Text);
            }
        }
    }
}
