// Stand-in for Animancer (namespace Animancer): AnimancerComponent plays clips and ClipTransitions as
// AnimancerStates that advance on the engine clock (EngineLoop.OnUpdate), fade their weights and raise their
// end events. No pose is computed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Animancer
{
    public enum FadeMode
    {
        FixedSpeed,
        FromStart,
    }

    public class AnimancerComponent : MonoBehaviour
    {
        [SerializeField]
        private Animator _Animator;

        private readonly AnimancerLayerList _Layers;
        private readonly AnimancerStateDictionary _States;

        public AnimancerComponent()
        {
            _Layers = new AnimancerLayerList();
            _States = new AnimancerStateDictionary(_Layers);
        }

        // Animancer requires an Animator beside it; one is added when the object has none.
        public Animator Animator
        {
            get
            {
                if (_Animator == null)
                {
                    _Animator = GetComponentInChildren<Animator>(true);
                    if (_Animator == null)
                    {
                        _Animator = gameObject.AddComponent<Animator>();
                    }
                }
                return _Animator;
            }
            set { _Animator = value; }
        }

        public AnimancerLayerList Layers => _Layers;

        public AnimancerStateDictionary States => _States;

        public AnimancerState Play(AnimationClip clip)
        {
            return _Layers[0].Play(clip);
        }

        public AnimancerState Play(AnimationClip clip, float fadeDuration, FadeMode mode = FadeMode.FixedSpeed)
        {
            return _Layers[0].Play(clip, fadeDuration, mode);
        }

        public AnimancerState Play(ClipTransition transition, float fadeDuration, FadeMode mode = FadeMode.FixedSpeed)
        {
            return _Layers[0].Play(transition, fadeDuration, mode);
        }

        public bool IsPlayingClip(AnimationClip clip)
        {
            for (int i = 0; i < _Layers.Count; i++)
            {
                AnimancerState state = _Layers[i].GetState(clip);
                if (state != null && state.IsPlaying)
                {
                    return true;
                }
            }
            return false;
        }

        public void Stop()
        {
            for (int i = 0; i < _Layers.Count; i++)
            {
                _Layers[i].Stop();
            }
        }

        private void OnEnable()
        {
            EngineLoop.OnUpdate -= Advance;
            EngineLoop.OnUpdate += Advance;
        }

        private void OnDisable()
        {
            EngineLoop.OnUpdate -= Advance;
        }

        private void Advance()
        {
            if (this == null)
            {
                EngineLoop.OnUpdate -= Advance;
                return;
            }
            // Always scaled time, so a time scale of zero freezes every state; Animancer itself
            // follows the Animator's Update Mode, where Unscaled Time keeps animating.
            float deltaTime = UnityEngine.Time.deltaTime;
            for (int i = 0; i < _Layers.Count; i++)
            {
                _Layers[i].Update(deltaTime);
            }
        }
    }

    public sealed class AnimancerStateDictionary
    {
        private readonly AnimancerLayerList _Layers;

        internal AnimancerStateDictionary(AnimancerLayerList layers)
        {
            _Layers = layers;
        }

        // The state last played on the base layer.
        public AnimancerState Current => _Layers[0].CurrentState;
    }

    public sealed class AnimancerLayerList
    {
        private readonly List<AnimancerLayer> _Layers = new List<AnimancerLayer>();

        public int Count => _Layers.Count;

        // Layers are created on first use; the base layer starts at full weight, the others at zero.
        public AnimancerLayer this[int index]
        {
            get
            {
                while (_Layers.Count <= index)
                {
                    var layer = new AnimancerLayer();
                    layer.Weight = _Layers.Count == 0 ? 1f : 0f;
                    _Layers.Add(layer);
                }
                return _Layers[index];
            }
        }
    }
}
