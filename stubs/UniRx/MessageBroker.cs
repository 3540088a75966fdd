// Stand-in for UniRx.MessageBroker: one subject per message type; cleared on EngineLoop.OnReset.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    public class MessageBroker
    {
        public static readonly MessageBroker Default = new MessageBroker();

        /// <summary>
        /// There is no lock here, unlike UniRx's broker, which guards its subject table with a
        /// lock.
        /// </summary>
        readonly Dictionary<Type, object> subjects = new Dictionary<Type, object>();

        static MessageBroker()
        {
            EngineLoop.OnReset += () => Default.subjects.Clear();
        }

        public void Publish<T>(T message)
        {
            object subject;
            if (subjects.TryGetValue(typeof(T), out subject))
            {
                ((Subject<T>)subject).OnNext(message);
            }
        }

        public IObservable<T> Receive<T>()
        {
            object subject;
            if (!subjects.TryGetValue(typeof(T), out subject))
            {
                subject = new Subject<T>();
                subjects.Add(typeof(T), subject);
            }
            return (Subject<T>)subject;
        }
    }
}
