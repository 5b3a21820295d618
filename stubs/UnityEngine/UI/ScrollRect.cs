// Stand-in for scroll views: a normalized scroll position that raises onValueChanged when it changes (content is not moved).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        [NonSerialized] public UnityEvent<Vector2> onValueChanged = new();
        [SerializeField] private Vector2 _normalizedPosition;

        public Vector2 normalizedPosition
        {
            get => _normalizedPosition;
            set
            {
                if (value == _normalizedPosition) return;
                _normalizedPosition = value;
                onValueChanged.Invoke(value);
            }
        }

        public float verticalNormalizedPosition
        {
            get => _normalizedPosition.y;
            set => normalizedPosition = new Vector2(_normalizedPosition.x, value);
        }
    }
}
