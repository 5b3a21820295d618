// Stand-in for UI sliders: a value in 0..1 that raises onValueChanged whenever it changes.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        [NonSerialized] public UnityEvent<float> onValueChanged = new();
        [SerializeField] private float _value;

        public float value
        {
            get => _value;
            set
            {
                float clamped = Mathf.Clamp01(value);
                if (clamped == _value) return;
                _value = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }
}
