// Stand-in for DOTween (DG.Tweening): DOScale and DOFade as linear tweens that advance with the
// Engine's frames and call onComplete when they end. A tween whose target is destroyed is dropped.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {

    public delegate void TweenCallback();

    public class Tween {
        public TweenCallback onComplete;
        internal Object target;
        internal float duration;
        internal float elapsed;
        internal System.Action<float> apply;
    }

    public class Tweener : Tween {
    }

    internal static class TweenRunner {
        private static readonly List<Tween> sTweens = new List<Tween>();

        internal static Tweener Start(Object target, float duration, System.Action<float> apply) {
            Tweener t = new Tweener { target = target, duration = duration, apply = apply };
            sTweens.Add(t);
            return t;
        }

        internal static void Update(float dt) {
            foreach (Tween t in sTweens.ToArray()) {
                if (t.target == null) {
                    sTweens.Remove(t);
                    continue;
                }
                t.elapsed += dt;
                bool done = t.elapsed >= t.duration;
                // Progress is applied linearly, whereas DOTween eases by default with
                // Ease.OutQuad.
                t.apply(done ? 1 : t.elapsed / t.duration);
                if (done) {
                    sTweens.Remove(t);
                    if (t.onComplete != null) {
                        t.onComplete();
                    }
                }
            }
        }
    }

    public static class ShortcutExtensions {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) {
            Vector3 from = target.localScale;
            return TweenRunner.Start(target, duration, p => target.localScale = Vector3.Lerp(from, endValue, p));
        }
    }

    public static class DOTweenModuleUI {
        public static Tweener DOFade(this Image target, float endValue, float duration) {
            float from = target.color.a;
            return TweenRunner.Start(target, duration, p => {
                Color c = target.color;
                c.a = from + (endValue - from) * p;
                target.color = c;
            });
        }
    }
}
