// Stand-in for UniRx.Triggers: small trigger components added to the GameObject on first use; the engine stand-in
// sends them their messages (Update, OnTriggerEnter/Exit, OnCollisionEnter, OnDestroy) and they pass them on.
using System;
using System.Collections.Generic;
using System.Reactive;
using UnityEngine;

namespace UniRx.Triggers
{
    public static class ObservableTriggerExtensions
    {
        static T GetOrAddComponent<T>(GameObject gameObject) where T : Component
        {
            var component = gameObject.GetComponent<T>();
            if (component == null)
            {
                component = gameObject.AddComponent<T>();
            }
            return component;
        }

        public static IObservable<Unit> UpdateAsObservable(this Component component)
        {
            // A null component throws here and in the next three methods, where UniRx returns an
            // empty stream.
            return GetOrAddComponent<ObservableUpdateTrigger>(component.gameObject).update;
        }

        public static IObservable<Collider> OnTriggerEnterAsObservable(this Component component)
        {
            return GetOrAddComponent<ObservableTriggerTrigger>(component.gameObject).enter;
        }

        public static IObservable<Collider> OnTriggerExitAsObservable(this Component component)
        {
            return GetOrAddComponent<ObservableTriggerTrigger>(component.gameObject).exit;
        }

        public static IObservable<Collision> OnCollisionEnterAsObservable(this Component component)
        {
            return GetOrAddComponent<ObservableCollisionTrigger>(component.gameObject).enter;
        }

        internal static ObservableDestroyTrigger GetDestroyTrigger(GameObject gameObject)
        {
            return GetOrAddComponent<ObservableDestroyTrigger>(gameObject);
        }
    }

    /// <summary>
    /// These trigger streams never complete when the GameObject is destroyed, unlike UniRx's
    /// triggers, which send OnCompleted from OnDestroy.
    /// </summary>
    public class ObservableUpdateTrigger : MonoBehaviour
    {
        internal readonly Subject<Unit> update = new Subject<Unit>();

        void Update()
        {
            update.OnNext(Unit.Default);
        }
    }

    public class ObservableTriggerTrigger : MonoBehaviour
    {
        internal readonly Subject<Collider> enter = new Subject<Collider>();
        internal readonly Subject<Collider> exit = new Subject<Collider>();

        void OnTriggerEnter(Collider other)
        {
            enter.OnNext(other);
        }

        void OnTriggerExit(Collider other)
        {
            exit.OnNext(other);
        }
    }

    public class ObservableCollisionTrigger : MonoBehaviour
    {
        internal readonly Subject<Collision> enter = new Subject<Collision>();

        void OnCollisionEnter(Collision collision)
        {
            enter.OnNext(collision);
        }
    }

    // Ends the subscriptions given to AddTo when its GameObject is destroyed.
    public class ObservableDestroyTrigger : MonoBehaviour
    {
        readonly List<IDisposable> disposables = new List<IDisposable>();

        internal void Add(IDisposable disposable)
        {
            disposables.Add(disposable);
        }

        void OnDestroy()
        {
            foreach (var disposable in disposables.ToArray())
            {
                disposable.Dispose();
            }
            disposables.Clear();
        }
    }
}
