// Stand-in for TextMeshPro: texts hold what would be shown, and an input field shows its text in its text component.
using UnityEngine;
using UnityEngine.Events;

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text { get; set; } = "";

        public void SetText(string sourceText) => text = sourceText;
    }

    public class TextMeshPro : TMP_Text { }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Behaviour
    {
        string current = "";
        public TMP_Text textComponent;
        public UnityEvent<string> onSubmit = new UnityEvent<string>();

        // The text component shows the text followed by a zero-width space.
        public string text
        {
            get => current;
            set
            {
                current = value;
                if (textComponent != null) textComponent.text = value + "\u200B";
            }
        }
    }
}
