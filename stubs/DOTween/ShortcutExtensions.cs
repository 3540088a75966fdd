// Stand-in for DOTween's shortcut extensions (DG.Tweening DO* on Transform, CanvasGroup, UI Image and
// Text, Material, Light) and DOTween Pro's DOTweenPath. Each shortcut reads its start value when the
// tween begins and writes the interpolated value every frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return To(t, duration, () => t.position, v => t.position = v, endValue);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            return To(t, duration, () => t.localPosition, v => t.localPosition = v, endValue);
        }

        public static Tweener DOLocalMoveZ(this Transform t, float endValue, float duration)
        {
            return To(t, duration, () => t.localPosition.z, z =>
            {
                Vector3 p = t.localPosition;
                p.z = z;
                t.localPosition = p;
            }, endValue);
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return To(t, duration, () => t.localScale, v => t.localScale = v, endValue);
        }

        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
        {
            return To(t, duration, () => t.localScale.y, y =>
            {
                Vector3 s = t.localScale;
                s.y = y;
                t.localScale = s;
            }, endValue);
        }

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(t, duration, false, endValue, mode);
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(t, duration, true, endValue, mode);
        }

        public static Tweener DOLookAt(this Transform t, Vector3 towards, float duration)
        {
            return new Tweener(t, duration, () =>
            {
                Quaternion from = t.rotation;
                // The up vector is fixed to Vector3.up and no axis constraint is taken, unlike
                // DOTween's DOLookAt, whose optional arguments set both.
                Quaternion to = Quaternion.LookRotation(towards - t.position, Vector3.up);
                return k => t.rotation = Quaternion.SlerpUnclamped(from, to, k);
            });
        }

        public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear)
        {
            return Path(t, path, duration, pathType);
        }

        // Shakes the local position around where it started, vibrato shakes a second, in a fixed
        // pseudo-random pattern, shrinking to nothing when fadeOut, and ends where it started.
        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            // The randomness and snapping arguments are ignored in this stub, unlike DOTween,
            // where randomness sets how far each shake's direction may stray and snapping rounds
            // the shaken values to integers.
            Tweener tw = new Tweener(t, duration, () =>
            {
                Vector3 from = t.localPosition;
                int n = Math.Max(1, (int)(vibrato * duration));
                Vector3[] points = new Vector3[n + 2];
                System.Random random = new System.Random(vibrato);
                points[0] = from;
                points[n + 1] = from;
                for (int i = 1; i <= n; i++)
                {
                    Vector3 dir = new Vector3((float)random.NextDouble() * 2f - 1f, (float)random.NextDouble() * 2f - 1f, (float)random.NextDouble() * 2f - 1f).normalized;
                    points[i] = from + dir * (strength * (fadeOut ? 1f - (i - 1f) / n : 1f));
                }
                return k =>
                {
                    float f = Mathf.Clamp01(k) * (points.Length - 1);
                    int i = Math.Min((int)f, points.Length - 2);
                    t.localPosition = points[i] + (points[i + 1] - points[i]) * (f - i);
                };
            });
            return tw.SetEase(Ease.Linear);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return To(target, duration, () => target.alpha, a => target.alpha = a, endValue);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return To(target, duration, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue);
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return To(target, duration, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return To(target, duration, () => target.fillAmount, v => target.fillAmount = v, endValue);
        }

        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            return To(target, duration, () => target.GetFloat(property), v => target.SetFloat(property, v), endValue);
        }

        public static Tweener DOFloat(this Material target, float endValue, int propertyID, float duration)
        {
            return To(target, duration, () => target.GetFloat(propertyID), v => target.SetFloat(propertyID, v), endValue);
        }

        public static Tweener DOVector(this Material target, Vector4 endValue, string property, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector4 from = target.GetVector(property);
                return k => target.SetVector(property, from + (endValue - from) * k);
            });
        }

        public static Tweener DOIntensity(this Light target, float endValue, float duration)
        {
            return To(target, duration, () => target.intensity, v => target.intensity = v, endValue);
        }

        // Types endValue over the text it starts from; with rich text, tags count as no characters.
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            // The scrambleMode and scrambleChars arguments are ignored here, so the untyped part
            // always shows the rest of the starting text, unlike DOTween, which fills it with
            // scrambled characters when a scramble mode is set.
            return new Tweener(target, duration, () =>
            {
                string from = target.text ?? "";
                int count = Visible(endValue, int.MaxValue, richTextEnabled, out int _);
                return k =>
                {
                    int n = Math.Clamp((int)Math.Round(k * count), 0, count);
                    Visible(endValue, n, richTextEnabled, out int cut);
                    target.text = endValue.Substring(0, cut) + (from.Length > n ? from.Substring(n) : "");
                };
            });
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        internal static Tweener Path(Transform t, IList<Vector3> waypoints, float duration, PathType pathType)
        {
            return new Tweener(t, duration, () =>
            {
                List<Vector3> p = new List<Vector3> { t.position };
                p.AddRange(waypoints);
                float[] len = new float[p.Count];
                for (int i = 1; i < p.Count; i++)
                {
                    len[i] = len[i - 1] + Vector3.Distance(p[i - 1], p[i]);
                }
                return k =>
                {
                    if (p.Count < 2)
                    {
                        return;
                    }
                    float d = k * len[p.Count - 1];
                    int i = 1;
                    while (i < p.Count - 1 && len[i] < d)
                    {
                        i++;
                    }
                    float seg = len[i] - len[i - 1];
                    float u = seg > 0f ? (d - len[i - 1]) / seg : 1f;
                    Vector3 a = p[i - 1];
                    Vector3 b = p[i];
                    if (pathType == PathType.CatmullRom)
                    {
                        Vector3 a0 = p[Math.Max(i - 2, 0)];
                        Vector3 b1 = p[Math.Min(i + 1, p.Count - 1)];
                        t.position = 0.5f * (2f * a + (b - a0) * u + (2f * a0 - 5f * a + 4f * b - b1) * (u * u) + (3f * a - a0 - 3f * b + b1) * (u * u * u));
                    }
                    else
                    {
                        t.position = a + (b - a) * u;
                    }
                };
            });
        }

        static Tweener To(object target, float duration, Func<float> getter, Action<float> setter, float endValue)
        {
            return new Tweener(target, duration, () =>
            {
                float from = getter();
                return k => setter(from + (endValue - from) * k);
            });
        }

        static Tweener To(object target, float duration, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = getter();
                return k => setter(from + (endValue - from) * k);
            });
        }

        // Fast: the shortest turn to the end rotation. FastBeyond360: each euler angle goes the whole
        // way from its start value to the end value, so a full turn and more are possible.
        static Tweener Rotate(Transform t, float duration, bool local, Vector3 endValue, RotateMode mode)
        {
            if (mode == RotateMode.Fast)
            {
                return new Tweener(t, duration, () =>
                {
                    Quaternion from = local ? t.localRotation : t.rotation;
                    Quaternion to = Quaternion.Euler(endValue);
                    return k =>
                    {
                        Quaternion q = Quaternion.SlerpUnclamped(from, to, k);
                        if (local)
                        {
                            t.localRotation = q;
                        }
                        else
                        {
                            t.rotation = q;
                        }
                    };
                });
            }
            if (local)
            {
                return To(t, duration, () => t.localEulerAngles, v => t.localEulerAngles = v, endValue);
            }
            return To(t, duration, () => t.eulerAngles, v => t.eulerAngles = v, endValue);
        }

        // Counts the visible characters of s (tags skipped when rich) up to max, and gives in cut the
        // length of s that shows the first max of them.
        static int Visible(string s, int max, bool rich, out int cut)
        {
            int shown = 0;
            int i = 0;
            while (i < s.Length)
            {
                int close = rich && s[i] == '<' ? s.IndexOf('>', i) : -1;
                if (close >= 0)
                {
                    i = close + 1;
                    continue;
                }
                if (shown == max)
                {
                    break;
                }
                shown++;
                i++;
            }
            cut = i;
            return shown;
        }
    }

    // Stand-in for DOTween Pro's DOTweenPath: moves its own transform through the world-space
    // waypoints wps over duration; DORestart plays it again from where the path first started.
    public class DOTweenPath : MonoBehaviour
    {
        /// <summary>
        /// Nothing plays until DORestart is called, since this stub has no Start, unlike DOTween
        /// Pro's DOTweenPath, which by default builds and plays its path when the scene starts.
        /// </summary>
        public float duration = 1f;
        public Ease easeType;
        public PathType pathType = PathType.Linear;
        public List<Vector3> wps = new List<Vector3>();
        public UnityEvent onComplete = new UnityEvent();

        Tween tween;
        bool hasStart;
        Vector3 startPosition;

        public void DORestart()
        {
            if (tween != null)
            {
                tween.Kill();
            }
            if (!hasStart)
            {
                hasStart = true;
                startPosition = transform.position;
            }
            transform.position = startPosition;
            tween = ShortcutExtensions.Path(transform, wps, duration, pathType).SetEase(easeType).OnComplete(onComplete.Invoke);
        }
    }
}
