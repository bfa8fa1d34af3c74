// Small working replacement for the HOTween tweening plug-in, written from the game's calls (not the
// plug-in's code): tweens of public fields and properties (float, Vector3, Color, Quaternion) run in
// the frame loop from a hidden behaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween.Core
{
    public static class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}

namespace Holoville.HOTween
{
    public enum EaseType { Linear, EaseInSine, EaseOutSine, EaseInOutCubic }

    public class TweenParms
    {
        internal readonly List<(string name, object end, bool relative)> props = new List<(string, object, bool)>();
        internal EaseType ease;
        internal float delay;
        internal TweenDelegate.TweenCallback onStepComplete;

        public TweenParms Prop(string name, object endValue) => Prop(name, endValue, false);
        public TweenParms Prop(string name, object endValue, bool isRelative) { props.Add((name, endValue, isRelative)); return this; }
        public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
        public TweenParms Delay(float seconds) { delay = seconds; return this; }
        public TweenParms OnStepComplete(TweenDelegate.TweenCallback callback) { onStepComplete = callback; return this; }
    }

    public static class HOTween
    {
        /// <summary>
        /// All three arguments are ignored and the call only makes sure the hidden runner exists,
        /// unlike HOTween, where they choose whether its instance persists across scenes, is
        /// renamed and allows overwriting.
        /// </summary>
        public static void Init(bool permanentInstance, bool renameInstance, bool allowOverwrite) => Engine.Hidden<TweenRunner>();

        /// <summary>
        /// Returns nothing in this stub, whereas HOTween.To returns the Tweener it creates.
        /// </summary>
        public static void To(object target, float duration, TweenParms parms) =>
            Engine.Hidden<TweenRunner>().tweens.Add(new Tween { target = target, duration = duration, parms = parms });
    }

    sealed class Tween
    {
        public object target;
        public float duration, elapsed;
        public TweenParms parms;
        List<(Action<object> set, Func<float, object> at, object end)> tracks;

        // Returns false once the tween is over.
        public bool Advance(float dt)
        {
            if (target is UnityEngine.Object o && !o) return false;
            elapsed += dt;
            if (elapsed < parms.delay) return true;
            if (tracks == null) tracks = parms.props.Select(Track).ToList();
            float t = duration <= 0 ? 1 : Math.Min(1, (elapsed - parms.delay) / duration);
            bool done = t >= 1;
            float e = Ease(parms.ease, t);
            foreach (var (set, at, end) in tracks) set(done ? end : at(e));
            if (done) parms.onStepComplete?.Invoke();
            return !done;
        }

        // Start values are read when the tween starts, after its delay.
        (Action<object>, Func<float, object>, object) Track((string name, object end, bool relative) p)
        {
            Type type = target.GetType();
            PropertyInfo prop = type.GetProperty(p.name);
            FieldInfo field = prop == null ? type.GetField(p.name) : null;
            if (prop == null && field == null) throw new MissingMemberException(type.Name, p.name);
            Action<object> set = v => { if (prop != null) prop.SetValue(target, v); else field.SetValue(target, v); };
            object start = prop != null ? prop.GetValue(target) : field.GetValue(target);
            switch (start)
            {
                case float a:
                    float b = (float)p.end + (p.relative ? a : 0);
                    return (set, t => a + (b - a) * t, b);
                case Quaternion q when p.end is Vector3 angles:
                    // Euler angles, run from the current ones, added to them when relative.
                    Vector3 from = q.eulerAngles, to = p.relative ? from + angles : angles;
                    return (set, t => Quaternion.Euler(from + (to - from) * t), Quaternion.Euler(to));
                case Quaternion q:
                    var qe = (Quaternion)p.end;
                    if (p.relative) qe = q * qe;
                    return (set, t => Nlerp(q, qe, t), qe);
                case Vector3 v:
                    Vector3 ve = (Vector3)p.end + (p.relative ? v : Vector3.zero);
                    return (set, t => v + (ve - v) * t, ve);
                case Color c:
                    Color ce = (Color)p.end;
                    return (set, t => new Color(c.r + (ce.r - c.r) * t, c.g + (ce.g - c.g) * t, c.b + (ce.b - c.b) * t, c.a + (ce.a - c.a) * t), ce);
                default:
                    throw new NotSupportedException("HOTween cannot tween " + type.Name + "." + p.name);
            }
        }

        static Quaternion Nlerp(Quaternion a, Quaternion b, float t)
        {
            float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
            var q = new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return n < 1e-6f ? b : new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        static float Ease(EaseType ease, float t)
        {
            switch (ease)
            {
                case EaseType.EaseInSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
                case EaseType.EaseOutSine: return (float)Math.Sin(t * Math.PI / 2);
                case EaseType.EaseInOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
                default: return t;
            }
        }
    }

    // The hidden behaviour that runs the tweens in the frame loop.
    sealed class TweenRunner : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();
        void Update()
        {
            foreach (var tween in tweens.ToList())
            {
                bool running;
                try { running = tween.Advance(Time.deltaTime); }
                catch (Exception e) { running = false; Debug.LogError("HOTween: " + e.Message); }
                if (!running) tweens.Remove(tween);
            }
        }
    }
}
