// Stand-in for DOTween (DG.Tweening): a small tween engine with the members the game calls. Tweens
// run in the engine's frames, in scaled time or (SetUpdate(true)) unscaled time, reach their end
// value and then call OnComplete. Paths are followed as straight lines between their points.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum Ease { Linear = 1, InQuad = 5, OutQuad = 6 }
    public enum RotateMode { Fast, FastBeyond360 }
    public enum PathType { Linear }
    public enum PathMode { Ignore, Full3D }
    [Flags] public enum AxisConstraint { None = 0, X = 2 }

    public class TweenParams
    {
        internal bool speedBased;
        public TweenParams SetSpeedBased(bool isSpeedBased = true) { speedBased = isSpeedBased; return this; }
    }

    public abstract class Tween
    {
        public float timeScale = 1f;
        internal object target;
        internal float duration, delay, elapsed;
        internal int loops = 1, loopsDone;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, speedBased, paused, killed, started, autoKill = true;
        internal Action onComplete;

        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete && loops >= 0) { Begin(); Apply(loops, 1f); onComplete?.Invoke(); }
            killed = true;
        }

        /// <summary>Captures the start value; called when the delay is over.</summary>
        internal abstract void Begin();
        /// <summary>Sets the value for loop number <paramref name="loop"/> at eased position t.</summary>
        internal abstract void Apply(int loop, float t);

        internal void Step(float dt)
        {
            if (killed || paused) return;
            dt *= timeScale;
            if (delay > 0f) { delay -= dt; if (delay > 0f) return; dt = -delay; delay = 0f; }
            if (!started) { started = true; Begin(); }
            elapsed += dt;
            while (!killed)
            {
                if (duration <= 0f || elapsed >= duration)
                {
                    elapsed = duration <= 0f ? 0f : elapsed - duration;
                    loopsDone++;
                    if (loops >= 0 && loopsDone >= loops)
                    {
                        Apply(loopsDone - 1, loopType == LoopType.Yoyo && loopsDone % 2 == 0 ? 0f : 1f);
                        onComplete?.Invoke();
                        if (autoKill) killed = true;
                        return;
                    }
                    if (duration <= 0f) return;
                    continue;
                }
                float t = elapsed / duration;
                if (loopType == LoopType.Yoyo && loopsDone % 2 == 1) t = 1f - t;
                Apply(loopsDone, Eased(t));
                return;
            }
        }

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }

    /// <summary>Tweens a Vector3 read and written through the given accessors.</summary>
    public class Tweener : Tween
    {
        readonly Func<Vector3> get;
        readonly Action<Vector3> set;
        readonly Func<Vector3, Vector3> endOf;
        Vector3 from, to;
        internal Vector3[] path;
        internal bool lookAlong;
        internal Transform pathTF;
        internal Action<Vector3, float> custom;

        internal Tweener(object owner, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> endFromStart, float duration)
        {
            endOf = endFromStart;
            this.get = get;
            this.set = set;
            this.duration = duration;
            target = owner;
            DOTween.Add(this);
        }

        internal override void Begin()
        {
            from = get();
            to = endOf(from);
            if (path != null)
            {
                var pts = new List<Vector3> { from };
                pts.AddRange(path);
                path = pts.ToArray();
                // Only path tweens read the speed-based flag here, turning the given duration into
                // a speed by dividing the path length by it. DOTween treats every speed-based
                // tween this way, so here any other tween keeps its value as seconds.
                if (speedBased) duration = Length(path) / Math.Max(duration, 1e-4f);
            }
        }

        internal override void Apply(int loop, float t)
        {
            if (custom != null) { custom(from, t); return; }
            if (path != null) { FollowPath(t); return; }
            Vector3 delta = to - from;
            float k = loopType == LoopType.Incremental ? loop + t : t;
            set(from + delta * k);
        }

        static float Length(Vector3[] pts)
        {
            float l = 0f;
            for (int i = 1; i < pts.Length; i++) l += Vector3.Distance(pts[i - 1], pts[i]);
            return l;
        }

        void FollowPath(float t)
        {
            float want = Length(path) * t, walked = 0f;
            for (int i = 1; i < path.Length; i++)
            {
                float seg = Vector3.Distance(path[i - 1], path[i]);
                if (walked + seg >= want || i == path.Length - 1)
                {
                    float u = seg <= 0f ? 1f : Mathf.Clamp01((want - walked) / seg);
                    set(Vector3.Lerp(path[i - 1], path[i], u));
                    Vector3 dir = path[i] - path[i - 1];
                    if (lookAlong && dir.sqrMagnitude > 1e-8f) pathTF.rotation = Quaternion.LookRotation(dir);
                    return;
                }
                walked += seg;
            }
        }
    }

    /// <summary>Runs every tween once a frame from a behaviour that outlives scene loads.</summary>
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static Driver driver;

        internal static void Add(Tween t)
        {
            if (!driver)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<Driver>();
            }
            tweens.Add(t);
        }

        internal static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.target is UnityEngine.Object o && !o) t.killed = true;
                t.Step(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
            }
            tweens.RemoveAll(t => t.killed);
        }

        internal static void ForTarget(object target, Action<Tween> act)
        {
            foreach (Tween t in tweens.ToArray()) if (ReferenceEquals(t.target, target)) act(t);
        }

        public class Driver : MonoBehaviour
        {
            void Update() { DOTween.Update(); }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, Action action) where T : Tween { t.onComplete = action; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T SetAs<T>(this T t, TweenParams p) where T : Tween { t.speedBased = p.speedBased; return t; }
        /// <summary>Closing the path and the axis locks are taken and not applied.</summary>
        public static Tweener SetOptions(this Tweener t, bool closePath, AxisConstraint lockPosition, AxisConstraint lockRotation) { return t; }
        /// <summary>
        /// lookAhead, forwardDirection and up are ignored, and the object faces along the segment
        /// it is on. DOTween instead looks at a point lookAhead further along the path and uses the
        /// given axes.
        /// </summary>
        public static Tweener SetLookAt(this Tweener t, float lookAhead, Vector3? forwardDirection, Vector3? up) { t.lookAlong = true; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform tf, Vector3 end, float duration, bool snapping = false)
        {
            // snapping is ignored here, while DOTween rounds each value to a whole number when it
            // is true.
            return new Tweener(tf, () => tf.localPosition, v => tf.localPosition = v, s => end, duration);
        }
        public static Tweener DOLocalMoveX(this Transform tf, float end, float duration)
        {
            return new Tweener(tf, () => tf.localPosition, v => tf.localPosition = new Vector3(v.x, tf.localPosition.y, tf.localPosition.z), s => new Vector3(end, s.y, s.z), duration);
        }
        public static Tweener DOLocalMoveY(this Transform tf, float end, float duration)
        {
            return new Tweener(tf, () => tf.localPosition, v => tf.localPosition = new Vector3(tf.localPosition.x, v.y, tf.localPosition.z), s => new Vector3(s.x, end, s.z), duration);
        }
        public static Tweener DOMoveX(this Transform tf, float end, float duration)
        {
            return new Tweener(tf, () => tf.position, v => tf.position = new Vector3(v.x, tf.position.y, tf.position.z), s => new Vector3(end, s.y, s.z), duration);
        }
        public static Tweener DOMoveY(this Transform tf, float end, float duration)
        {
            return new Tweener(tf, () => tf.position, v => tf.position = new Vector3(tf.position.x, v.y, tf.position.z), s => new Vector3(s.x, end, s.z), duration);
        }
        public static Tweener DOMoveZ(this Transform tf, float end, float duration)
        {
            return new Tweener(tf, () => tf.position, v => tf.position = new Vector3(tf.position.x, tf.position.y, v.z), s => new Vector3(s.x, s.y, end), duration);
        }
        public static Tweener DOScale(this Transform tf, Vector3 end, float duration)
        {
            return new Tweener(tf, () => tf.localScale, v => tf.localScale = v, s => end, duration);
        }

        /// <summary>Fast takes the short way round each axis; the other modes go the whole way given.</summary>
        public static Tweener DOLocalRotate(this Transform tf, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tweener(tf, () => tf.localEulerAngles, v => tf.localEulerAngles = v, s =>
            {
                if (mode != RotateMode.Fast) return end;
                Vector3 e = end;
                for (int i = 0; i < 3; i++) e[i] = s[i] + Mathf.Repeat(end[i] - s[i] + 180f, 360f) - 180f;
                return e;
            }, duration);
        }

        /// <summary>Shakes back and forth with falling strength and ends on the starting rotation.</summary>
        public static Tweener DOShakeRotation(this Transform tf, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f)
        {
            // randomness is ignored and the shake is a fixed sine along strength, so every run is
            // the same, while DOTween shakes in random directions within randomness degrees.
            var t = new Tweener(tf, () => tf.localEulerAngles, null, s => s, duration) { ease = Ease.Linear };
            t.custom = (start, k) => tf.localEulerAngles = k >= 1f ? start : start + strength * (Mathf.Sin(k * vibrato * Mathf.PI) * (1f - k));
            return t;
        }

        public static Tweener DOPath(this Transform tf, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D)
        {
            var t = new Tweener(tf, () => tf.position, v => tf.position = v, s => s, duration) { path = (Vector3[])path.Clone(), pathTF = tf };
            return t;
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            int n = 0;
            DOTween.ForTarget(target, t => { t.Kill(complete); n++; });
            return n;
        }
        public static void DOPause(this Component target) { DOTween.ForTarget(target, t => t.paused = true); }
        public static void DOPlay(this Component target) { DOTween.ForTarget(target, t => t.paused = false); }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Image target, float end, float duration)
        {
            return new Tweener(target, () => new Vector3(target.color.a, 0, 0),
                v => target.color = new Color(target.color.r, target.color.g, target.color.b, v.x), s => new Vector3(end, 0, 0), duration);
        }
    }
}

// The game imports these two namespaces and uses nothing from them.
namespace DG.Tweening.Plugins.Core { internal static class Namespace { } }
namespace DG.Tweening.Plugins.Options { internal static class Namespace { } }
