// Stand-in for DOTween (DG.Tweening): tweens on transforms and images that advance with the engine
// stand-in's frames, on game time, and reach their end value after their duration.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { OutQuad, Linear }
    public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }

    public class Tween
    {
        internal object m_Target;
        internal Action<float> m_Apply;
        internal float m_Duration, m_Elapsed;
        internal int m_Loops = 1, m_LoopsDone;
        internal bool m_Playing = true, m_AutoKill = true;
        internal Ease m_Ease = Ease.OutQuad;

        void Apply(float t) { m_Apply(m_Ease == Ease.Linear ? t : 1 - (1 - t) * (1 - t)); }

        /// <summary>Advances the tween; false once it is finished and killed.</summary>
        internal bool Step(float deltaTime)
        {
            if (!m_Playing) return true;
            m_Elapsed += deltaTime;
            while (m_Elapsed >= m_Duration)
            {
                if ((m_Loops >= 0 && ++m_LoopsDone >= m_Loops) || m_Duration <= 0)
                {
                    Apply(1);
                    m_Playing = false;
                    return !m_AutoKill;
                }
                m_Elapsed -= m_Duration;
            }
            Apply(m_Elapsed / m_Duration);
            return true;
        }

        internal void Restart()
        {
            m_Elapsed = 0;
            m_LoopsDone = 0;
            m_Playing = true;
            Apply(0);
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        internal static readonly List<Tween> s_Tweens = new List<Tween>();

        internal static void Step(float deltaTime)
        {
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (!t.Step(deltaTime)) s_Tweens.Remove(t);
            }
        }

        internal static Tweener To(object target, float duration, Action<float> apply)
        {
            Tweener t = new Tweener { m_Target = target, m_Duration = duration, m_Apply = apply };
            s_Tweens.Add(t);
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.m_Ease = ease; return t; }
        /// <summary>-1 loops for ever.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.m_Loops = loops; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.m_AutoKill = autoKillOnCompletion; return t; }
    }

    public static class TweenExtensions
    {
        public static T Pause<T>(this T t) where T : Tween { t.m_Playing = false; return t; }
    }

    public static class ShortcutExtensions
    {
        static float Lerp(float a, float b, float t) { return a + (b - a) * t; }

        /// <summary>
        /// Fast lerps each Euler angle straight from start to end here, so 350 to 10 turns back 340
        /// degrees; DOTween's Fast takes the shortest way round.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = target.eulerAngles;
            Vector3 to = mode == RotateMode.LocalAxisAdd ? from + endValue : endValue;
            return DOTween.To(target, duration, t => target.eulerAngles = from + (to - from) * t);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float from = target.localPosition.y;
            return DOTween.To(target, duration, t => target.localPosition = new Vector3(target.localPosition.x, Lerp(from, endValue, t), target.localPosition.z));
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float from = target.color.a;
            return DOTween.To(target, duration, t => target.color = new Color(target.color.r, target.color.g, target.color.b, Lerp(from, endValue, t)));
        }

        /// <summary>Restarts the target's tweens that are still kept.</summary>
        public static void DORestart(this Component target, bool includeDelay = true)
        {
            // includeDelay is ignored here; tweens in this stub have no delay.
            foreach (Tween t in DOTween.s_Tweens) if (t.m_Target == (object)target) t.Restart();
        }

        public static void DOPause(this Component target)
        {
            foreach (Tween t in DOTween.s_Tweens) if (t.m_Target == (object)target) t.m_Playing = false;
        }

        /// <summary>
        /// Removes tweens without completing them, as DOTween's DOKill does by default; its
        /// complete argument is missing here.
        /// </summary>
        public static void DOKill(this Component target)
        {
            DOTween.s_Tweens.RemoveAll(t => t.m_Target == (object)target);
        }
    }
}
