// Stand-in for the inspector attributes package: markers with no effect outside an editor.
using System;

namespace NaughtyAttributes
{
    [AttributeUsage(AttributeTargets.Method)]
    public class ButtonAttribute : Attribute
    {
        public string Text { get; }

        public ButtonAttribute(string text = null) => Text = text;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class MinMaxSliderAttribute : Attribute
    {
        public float MinValue { get; }
        public float MaxValue { get; }

        public MinMaxSliderAttribute(float min_value, float max_value)
        {
            MinValue = min_value;
            MaxValue = max_value;
        }
    }
}
