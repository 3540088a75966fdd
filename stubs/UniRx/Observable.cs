// Stand-in for UniRx's Observable: the factories and operators the game chains. Time-based ones hand on to
// System.Reactive on the engine-time schedulers; frame-based ones run on the engine loop (FrameLoop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Disposables;
using UnityEngine;
using Rx = System.Reactive.Linq.Observable;

namespace UniRx
{
    public static class Observable
    {
        public static IObservable<T> Return<T>(T value)
        {
            return Rx.Return(value);
        }

        public static IObservable<long> Timer(TimeSpan dueTime)
        {
            return Rx.Timer(dueTime, Scheduler.MainThread);
        }

        public static IObservable<long> Timer(TimeSpan dueTime, System.Reactive.Concurrency.IScheduler scheduler)
        {
            return Rx.Timer(dueTime, scheduler);
        }

        public static IObservable<long> Interval(TimeSpan period)
        {
            return Rx.Interval(period, Scheduler.MainThread);
        }

        public static IObservable<long> EveryUpdate()
        {
            return Rx.Create<long>(observer =>
            {
                long count = 0;
                return FrameLoop.Add(() => observer.OnNext(count++));
            });
        }

        public static IObservable<long> IntervalFrame(int intervalFrameCount)
        {
            return Rx.Create<long>(observer =>
            {
                long count = 0;
                int next = Time.frameCount + intervalFrameCount;
                return FrameLoop.Add(() =>
                {
                    if (Time.frameCount >= next)
                    {
                        next = Time.frameCount + intervalFrameCount;
                        observer.OnNext(count++);
                    }
                });
            });
        }

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return Rx.Where(source, predicate);
        }

        public static IObservable<T> Take<T>(this IObservable<T> source, int count)
        {
            return Rx.Take(source, count);
        }

        public static IObservable<T> Skip<T>(this IObservable<T> source, int count)
        {
            return Rx.Skip(source, count);
        }

        public static IObservable<T> Do<T>(this IObservable<T> source, Action<T> onNext)
        {
            return Rx.Do(source, onNext);
        }

        public static IObservable<T> FirstOrDefault<T>(this IObservable<T> source)
        {
            return Rx.FirstOrDefaultAsync(source);
        }

        public static IObservable<T> Delay<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            return Rx.Delay(source, dueTime, Scheduler.MainThread);
        }

        // Each notification (values and the end) is passed on frameCount frames later, in EngineLoop.OnUpdate.
        public static IObservable<T> DelayFrame<T>(this IObservable<T> source, int frameCount, FrameCountType frameCountType = FrameCountType.Update)
        {
            // frameCountType is not read, and only Update exists here, whereas UniRx also offers
            // FixedUpdate and EndOfFrame timing.
            return Rx.Create<T>(observer =>
            {
                var queue = new Queue<KeyValuePair<int, Notification<T>>>();
                var frames = FrameLoop.Add(() =>
                {
                    while (queue.Count > 0 && queue.Peek().Key <= Time.frameCount)
                    {
                        queue.Dequeue().Value.Accept(observer);
                    }
                });
                var subscription = Rx.Materialize(source).Subscribe(n => queue.Enqueue(new KeyValuePair<int, Notification<T>>(Time.frameCount + frameCount, n)));
                return new CompositeDisposable(subscription, frames);
            });
        }

        // Gives the current value at once, then each change, polled every frame; ends when a Unity source is destroyed.
        public static IObservable<TProperty> ObserveEveryValueChanged<TSource, TProperty>(this TSource source, Func<TSource, TProperty> propertySelector, FrameCountType frameCountType = FrameCountType.Update)
            where TSource : class
        {
            // frameCountType is not read, and there is no fastDestroyCheck parameter as in UniRx.
            return Rx.Create<TProperty>(observer =>
            {
                var unityObject = source as UnityEngine.Object;
                var current = propertySelector(source);
                observer.OnNext(current);
                return FrameLoop.Add(() =>
                {
                    if ((object)unityObject != null && unityObject == null)
                    {
                        observer.OnCompleted();
                        return;
                    }
                    var value = propertySelector(source);
                    if (!EqualityComparer<TProperty>.Default.Equals(current, value))
                    {
                        current = value;
                        observer.OnNext(value);
                    }
                });
            });
        }

        // An IEnumerator a coroutine can yield on: it waits until the stream ends.
        public static IEnumerator ToYieldInstruction<T>(this IObservable<T> source)
        {
            // Returns a plain IEnumerator with no Result or error state, unlike UniRx's
            // ObservableYieldInstruction.
            bool done = false;
            source.Subscribe(x => { }, () => done = true);
            return Wait();

            IEnumerator Wait()
            {
                while (!done)
                {
                    yield return null;
                }
            }
        }
    }
}
