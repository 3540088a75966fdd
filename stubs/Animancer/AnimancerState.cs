// Stand-in for Animancer (namespace Animancer): layers and states. A state keeps a clip's time, speed and
// weight; weights fade toward their target over the fade duration; the end event is raised when the
// normalized time passes the end (1, or 0 when playing backwards, unless the Events set another time).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Animancer
{
    public abstract class AnimancerNode
    {
        private float _Weight;
        private float _TargetWeight;
        private float _FadeSpeed;

        public float Weight
        {
            get { return _Weight; }
            set
            {
                _Weight = value;
                _TargetWeight = value;
                _FadeSpeed = 0f;
            }
        }

        public void StartFade(float targetWeight, float fadeDuration)
        {
            if (fadeDuration <= 0f)
            {
                Weight = targetWeight;
                return;
            }
            _TargetWeight = targetWeight;
            _FadeSpeed = Math.Abs(targetWeight - _Weight) / fadeDuration;
        }

        internal float TargetWeight => _TargetWeight;

        // Returns true on the frame the fade finishes.
        internal bool UpdateFade(float deltaTime)
        {
            if (_FadeSpeed <= 0f)
            {
                return false;
            }
            _Weight = Mathf.MoveTowards(_Weight, _TargetWeight, _FadeSpeed * deltaTime);
            if (_Weight == _TargetWeight)
            {
                _FadeSpeed = 0f;
                return true;
            }
            return false;
        }
    }

    public sealed class AnimancerLayer : AnimancerNode
    {
        private readonly Dictionary<AnimationClip, AnimancerState> _States = new Dictionary<AnimationClip, AnimancerState>();

        public AnimancerState CurrentState { get; private set; }

        public AvatarMask Mask { get; private set; }

        public void SetMask(AvatarMask mask)
        {
            Mask = mask;
        }

        internal AnimancerState GetState(AnimationClip clip)
        {
            if (clip == null)
            {
                return null;
            }
            _States.TryGetValue(clip, out AnimancerState state);
            return state;
        }

        public AnimancerState Play(AnimationClip clip)
        {
            return Play(clip, 0f, FadeMode.FixedSpeed);
        }

        // FixedSpeed: a full change of weight takes fadeDuration. FromStart: the state restarts from time 0
        // and fades in from zero weight. The other states fade out and stop when they reach zero.
        public AnimancerState Play(AnimationClip clip, float fadeDuration, FadeMode mode = FadeMode.FixedSpeed)
        {
            if (clip == null)
            {
                throw new ArgumentNullException(nameof(clip));
            }
            AnimancerState state = GetState(clip);
            if (state == null)
            {
                state = new AnimancerState(clip);
                _States.Add(clip, state);
            }
            if (mode == FadeMode.FromStart || !state.IsPlaying)
            {
                state.Time = 0f;
                // When the state is already playing, FromStart here restarts that same state and
                // drops its weight to zero at once; Animancer's FromStart instead fades in a copy
                // of the state while the playing one fades out.
                if (mode == FadeMode.FromStart && fadeDuration > 0f)
                {
                    state.Weight = 0f;
                }
            }
            state.Events = new AnimancerEvent.Sequence();
            state.IsPlaying = true;
            CurrentState = state;

            if (TargetWeight == 0f)
            {
                StartFade(1f, fadeDuration);
            }
            foreach (AnimancerState other in _States.Values)
            {
                float target = other == state ? 1f : 0f;
                if (fadeDuration <= 0f)
                {
                    other.Weight = target;
                    if (other != state)
                    {
                        other.Stop();
                    }
                }
                else if (other.Weight != target || other.TargetWeight != target)
                {
                    other.StartFade(target, fadeDuration * Math.Abs(target - other.Weight));
                }
            }
            return state;
        }

        public AnimancerState Play(ClipTransition transition, float fadeDuration, FadeMode mode = FadeMode.FixedSpeed)
        {
            AnimancerState state = Play(transition.Clip, fadeDuration, mode);
            state.Speed = transition.Speed;
            if (!float.IsNaN(transition.NormalizedStartTime))
            {
                state.NormalizedTime = transition.NormalizedStartTime;
            }
            // The state shares the transition's events, as a transition's states do in Animancer.
            state.Events = transition.Events;
            return state;
        }

        public void Stop()
        {
            foreach (AnimancerState state in _States.Values)
            {
                state.Stop();
            }
        }

        internal void Update(float deltaTime)
        {
            UpdateFade(deltaTime);
            foreach (AnimancerState state in new List<AnimancerState>(_States.Values))
            {
                if (state.UpdateFade(deltaTime) && state.Weight == 0f)
                {
                    state.Stop();
                }
                state.Update(deltaTime);
            }
        }
    }

    public sealed class AnimancerState : AnimancerNode
    {
        internal AnimancerState(AnimationClip clip)
        {
            Clip = clip;
            Speed = 1f;
            Events = new AnimancerEvent.Sequence();
        }

        public AnimationClip Clip { get; }

        public float Time { get; set; }

        public float Speed { get; set; }

        public bool IsPlaying { get; set; }

        /// <summary>
        /// Only stored: nothing here reads it, unlike Animancer, which applies foot IK to the
        /// state's output.
        /// </summary>
        public bool ApplyFootIK { get; set; }

        // Replaced on every Play (by a fresh sequence, or by the transition's own), so old end events do not fire.
        public AnimancerEvent.Sequence Events { get; internal set; }

        public float Length => Clip.length;

        // A clip of no length counts as finished once its time has moved.
        public float NormalizedTime
        {
            get
            {
                float length = Length;
                if (length > 0f)
                {
                    return Time / length;
                }
                return Time > 0f ? 1f : 0f;
            }
            set { Time = value * Length; }
        }

        public void Stop()
        {
            IsPlaying = false;
            Time = 0f;
            Weight = 0f;
        }

        internal void Update(float deltaTime)
        {
            if (!IsPlaying || deltaTime == 0f || Speed == 0f)
            {
                return;
            }
            float before = NormalizedTime;
            Time += deltaTime * Speed;
            float after = NormalizedTime;
            float end = Events.NormalizedEndTime;
            if (float.IsNaN(end))
            {
                end = Speed > 0f ? 1f : 0f;
            }
            // The end event fires only on the frame the end is crossed; in Animancer it keeps
            // firing every frame while the time stays past the end.
            bool passed = Speed > 0f ? before < end && after >= end : before > end && after <= end;
            if (passed && Events.OnEnd != null)
            {
                Events.OnEnd();
            }
        }
    }

    public struct AnimancerEvent
    {
        public float normalizedTime;
        public Action callback;

        public AnimancerEvent(float normalizedTime, Action callback)
        {
            this.normalizedTime = normalizedTime;
            this.callback = callback;
        }

        public sealed class Sequence
        {
            public AnimancerEvent EndEvent = new AnimancerEvent(float.NaN, null);

            public Action OnEnd
            {
                get { return EndEvent.callback; }
                set { EndEvent.callback = value; }
            }

            public float NormalizedEndTime
            {
                get { return EndEvent.normalizedTime; }
                set { EndEvent.normalizedTime = value; }
            }
        }
    }

    [Serializable]
    public class ClipTransition
    {
        [SerializeField]
        private AnimationClip _Clip;

        [SerializeField]
        private float _Speed = 1f;

        [SerializeField]
        private float _NormalizedStartTime = float.NaN;

        private readonly AnimancerEvent.Sequence _Events = new AnimancerEvent.Sequence();

        public AnimationClip Clip
        {
            get { return _Clip; }
            set { _Clip = value; }
        }

        public float Speed
        {
            get { return _Speed; }
            set { _Speed = value; }
        }

        public float NormalizedStartTime
        {
            get { return _NormalizedStartTime; }
            set { _NormalizedStartTime = value; }
        }

        public AnimancerEvent.Sequence Events => _Events;
    }
}
