// Stand-in for the Unity engine (UnityEngine.AnimationCurve, Keyframe, AnimationBlendMode): a curve
// through keyframes evaluated by cubic Hermite interpolation with flat tangents, clamped
// outside the first and last key.
namespace UnityEngine
{
    public enum AnimationBlendMode
    {
        Blend = 0,
        Additive = 1
    }

    public struct Keyframe
    {
        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }

        public float time { get; set; }
        public float value { get; set; }
    }

    public class AnimationCurve
    {
        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public Keyframe[] keys { get; set; }

        public float Evaluate(float time)
        {
            Keyframe[] k = keys;
            if (k.Length == 0)
            {
                return 0f;
            }
            if (time <= k[0].time)
            {
                return k[0].value;
            }
            for (int i = 1; i < k.Length; i++)
            {
                if (time <= k[i].time)
                {
                    Keyframe a = k[i - 1];
                    Keyframe b = k[i];
                    float dt = b.time - a.time;
                    float t = dt > 0f ? (time - a.time) / dt : 1f;
                    float t2 = t * t;
                    float t3 = t2 * t;
                    // At t = 0.5 both weights are 0.5, so halfway between keys of value 0 and 10
                    // gives 5; Unity would shape the segment by each key's tangents instead.
                    return (2f * t3 - 3f * t2 + 1f) * a.value + (-2f * t3 + 3f * t2) * b.value;
                }
            }
            return k[k.Length - 1].value;
        }
    }
}
