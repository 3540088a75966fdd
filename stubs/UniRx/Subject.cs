// Stand-in for UniRx.Subject<T>: hands on to System.Reactive's subject.
using System;
using System.Reactive.Subjects;

namespace UniRx
{
    /// <summary>
    /// Has no HasObservers or Dispose, unlike UniRx's Subject.
    /// </summary>
    public sealed class Subject<T> : ISubject<T>
    {
        readonly System.Reactive.Subjects.Subject<T> inner = new System.Reactive.Subjects.Subject<T>();

        public void OnNext(T value)
        {
            inner.OnNext(value);
        }

        public void OnError(Exception error)
        {
            inner.OnError(error);
        }

        public void OnCompleted()
        {
            inner.OnCompleted();
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            return inner.Subscribe(observer);
        }
    }
}
