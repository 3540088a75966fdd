// Stand-in for UniRx's Subscribe overloads. They sit in the global namespace on purpose: files that import both
// System (where System.Reactive puts its own ObservableExtensions.Subscribe) and UniRx would otherwise find two
// equal candidates; the compiler looks at the global namespace's own types before any imported namespace.
using System;

public static class UniRxSubscribeExtensions
{
    public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
    {
        return ObservableExtensions.Subscribe(source, onNext);
    }

    public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action onCompleted)
    {
        return ObservableExtensions.Subscribe(source, onNext, onCompleted);
    }
}
