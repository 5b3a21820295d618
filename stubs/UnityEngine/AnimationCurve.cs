// Stand-in for the engine's AnimationCurve: Hermite keyframe curve used as tween easing.
using System;

namespace UnityEngine
{
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float in_tangent, float out_tangent)
        {
            this.time = time;
            this.value = value;
            inTangent = in_tangent;
            outTangent = out_tangent;
        }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys { get; set; }

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? Array.Empty<Keyframe>(); }

        public static AnimationCurve EaseInOut(float time_start, float value_start, float time_end, float value_end) =>
            new(new Keyframe(time_start, value_start), new Keyframe(time_end, value_end));

        /// <summary>
        /// Outside the first and last keys the value is held at the end key, with no wrap modes to
        /// choose, and tangent weights play no part.
        /// </summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0)
                return 0f;
            if (keys.Length == 1 || time <= keys[0].time)
                return keys[0].value;
            if (time >= keys[^1].time)
                return keys[^1].value;
            int i = 1;
            while (keys[i].time < time)
                i++;
            Keyframe a = keys[i - 1], b = keys[i];
            float span = b.time - a.time;
            float t = (time - a.time) / span;
            float t2 = t * t, t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * span * a.outTangent
                + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * span * b.inTangent;
        }
    }
}
