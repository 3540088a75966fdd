// Stand-in for UniRx (Scheduler, FrameCountType): the game-time and unscaled-time schedulers and the frame loop,
// all advanced by the engine stand-in's loop (EngineLoop.OnUpdate) and cleared on EngineLoop.OnReset.
using System;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using UnityEngine;

namespace UniRx
{
    public enum FrameCountType
    {
        Update
    }

    public static class Scheduler
    {
        static EngineTimeScheduler mainThread = new EngineTimeScheduler(false);
        static EngineTimeScheduler mainThreadIgnoreTimeScale = new EngineTimeScheduler(true);

        static Scheduler()
        {
            EngineLoop.OnUpdate += () =>
            {
                mainThread.Advance();
                mainThreadIgnoreTimeScale.Advance();
            };
            EngineLoop.OnReset += () =>
            {
                mainThread = new EngineTimeScheduler(false);
                mainThreadIgnoreTimeScale = new EngineTimeScheduler(true);
            };
        }

        // Runs on Time.time: Timer, Interval and Delay use it unless given another.
        internal static IScheduler MainThread
        {
            get { return mainThread; }
        }

        // Runs on Time.unscaledTime.
        public static IScheduler MainThreadIgnoreTimeScale
        {
            get { return mainThreadIgnoreTimeScale; }
        }
    }

    // A virtual-time scheduler whose clock is the engine's time in seconds; the loop advances it each frame.
    internal sealed class EngineTimeScheduler : VirtualTimeScheduler<TimeSpan, TimeSpan>
    {
        readonly bool ignoreTimeScale;

        public EngineTimeScheduler(bool ignoreTimeScale)
        {
            this.ignoreTimeScale = ignoreTimeScale;
        }

        TimeSpan EngineNow
        {
            get
            {
                double seconds = ignoreTimeScale ? Time.unscaledTime : Time.timeAsDouble;
                return TimeSpan.FromTicks((long)Math.Round(seconds * TimeSpan.TicksPerSecond));
            }
        }

        internal void Advance()
        {
            TimeSpan now = EngineNow;
            if (now > Clock)
            {
                AdvanceTo(now);
            }
        }

        // A subscriber that throws is logged, as the engine does for its messages, and the other work still runs.
        public override IDisposable ScheduleAbsolute<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action)
        {
            return base.ScheduleAbsolute(state, dueTime, (scheduler, s) =>
            {
                try
                {
                    return action(scheduler, s);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    return Disposable.Empty;
                }
            });
        }

        // No stopwatch service: Interval then schedules each tick from the previous one through Add, on game time.
        protected override object GetService(Type serviceType)
        {
            return null;
        }

        protected override TimeSpan Add(TimeSpan absolute, TimeSpan relative)
        {
            // Between advances the clock still reads the last frame: a due time set by game code counts from now.
            if (!IsEnabled && EngineNow > absolute)
            {
                absolute = EngineNow;
            }
            return absolute + relative;
        }

        protected override DateTimeOffset ToDateTimeOffset(TimeSpan absolute)
        {
            return new DateTimeOffset(absolute.Ticks, TimeSpan.Zero);
        }

        protected override TimeSpan ToRelative(TimeSpan timeSpan)
        {
            return timeSpan;
        }
    }

    // Work run once a frame on EngineLoop.OnUpdate (frame-based sources and operators).
    internal static class FrameLoop
    {
        sealed class Entry : IDisposable
        {
            public Action action;
            public bool disposed;

            public void Dispose()
            {
                disposed = true;
            }
        }

        static readonly List<Entry> entries = new List<Entry>();

        static FrameLoop()
        {
            EngineLoop.OnUpdate += Run;
            EngineLoop.OnReset += () => entries.Clear();
        }

        public static IDisposable Add(Action action)
        {
            var entry = new Entry { action = action };
            entries.Add(entry);
            return entry;
        }

        static void Run()
        {
            foreach (var entry in entries.ToArray())
            {
                if (entry.disposed)
                {
                    continue;
                }
                try
                {
                    entry.action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            entries.RemoveAll(e => e.disposed);
        }
    }
}
