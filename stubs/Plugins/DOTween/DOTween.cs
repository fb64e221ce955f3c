// Stands in for DOTween (namespace DG.Tweening): the members src/ calls (DOTween.Sequence,
// Sequence.Append/AppendCallback, Transform.DORotate). Tweens run from a hidden driver object's
// Update with Time.deltaTime; a tween takes its start value when it starts, eases out (quad)
// and ends on the exact end value.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal bool m_Started;

        /// <summary>Advances the tween by dt seconds; true once it has finished.</summary>
        internal abstract bool Step(float dt);
    }

    public class Tweener : Tween
    {
        readonly float m_Duration;
        float m_Elapsed;
        readonly System.Func<bool> m_OnStart;
        readonly System.Action<float> m_Apply;

        internal Tweener(float duration, System.Func<bool> onStart, System.Action<float> apply)
        {
            m_Duration = duration;
            m_OnStart = onStart;
            m_Apply = apply;
        }

        internal override bool Step(float dt)
        {
            if (!m_Started)
            {
                m_Started = true;
                // A target that is gone ends the tween.
                if (!m_OnStart())
                {
                    return true;
                }
            }
            m_Elapsed += dt;
            float t = m_Duration > 0f ? Mathf.Clamp01(m_Elapsed / m_Duration) : 1f;
            m_Apply(t < 1f ? t * (2f - t) : 1f);
            return t >= 1f;
        }
    }

    /// <summary>Plays its tweens and callbacks one after another.</summary>
    public class Sequence : Tween
    {
        readonly List<Tween> m_Items = new List<Tween>();
        int m_Current;

        public Sequence Append(Tween t)
        {
            DOTween.s_Active.Remove(t);
            m_Items.Add(t);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            m_Items.Add(new CallbackTween(callback));
            return this;
        }

        internal override bool Step(float dt)
        {
            m_Started = true;
            while (m_Current < m_Items.Count && m_Items[m_Current].Step(dt))
            {
                m_Current++;
                // In this stub, time left over when an item finishes is dropped: the next item
                // starts in the same frame with no elapsed time. In DOTween, a Sequence runs its
                // items on one shared timeline, so that overflow time carries into the next tween.
                dt = 0f;
            }
            return m_Current >= m_Items.Count;
        }

        class CallbackTween : Tween
        {
            readonly TweenCallback m_Callback;

            public CallbackTween(TweenCallback callback)
            {
                m_Callback = callback;
            }

            internal override bool Step(float dt)
            {
                if (m_Callback != null)
                {
                    m_Callback();
                }
                return true;
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> s_Active = new List<Tween>();
        static DOTweenDriver s_Driver;

        public static Sequence Sequence()
        {
            return Play(new Sequence());
        }

        internal static T Play<T>(T t) where T : Tween
        {
            if (s_Driver == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                s_Driver = go.AddComponent<DOTweenDriver>();
            }
            s_Active.Add(t);
            return t;
        }

        internal static void Update(float dt)
        {
            Tween[] tweens = s_Active.ToArray();
            foreach (Tween t in tweens)
            {
                if (s_Active.Contains(t) && t.Step(dt))
                {
                    s_Active.Remove(t);
                }
            }
        }
    }

    public class DOTweenDriver : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>Turns the transform's world rotation to the Euler angles endValue.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Quaternion from = Quaternion.identity;
            Quaternion to = Quaternion.Euler(endValue);
            return DOTween.Play(new Tweener(duration,
                () =>
                {
                    if (target == null)
                    {
                        return false;
                    }
                    from = target.rotation;
                    return true;
                },
                t =>
                {
                    if (target != null)
                    {
                        target.rotation = t >= 1f ? to : Quaternion.Slerp(from, to, t);
                    }
                }));
        }
    }
}
