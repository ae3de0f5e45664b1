/*
 * Wraps a legacy UI Text and exposes only its string and color, both read and written straight
 * through to the component given to the constructor.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngineWrapper
{
    public interface IUnityText : IUnityObject<Text>
    {
        string text { get; set; }
        Color color { get; set; }
    }

    public class UnityText : IUnityText
    {
        private readonly Text textComponent;

        public UnityText(Text text)
        {
            textComponent = text;
        }

        public Text Value()
        {
            return textComponent;
        }

        public string text
        {
            get { return textComponent.text; }
            set { textComponent.text = value; }
        }

        public Color color
        {
            get { return textComponent.color; }
            // The color applies to the whole string. Alpha 0 hides the label while text keeps its
            // value.
            set { textComponent.color = value; }
        }
    }
}
