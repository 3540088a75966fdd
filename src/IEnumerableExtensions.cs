using System.Collections.Generic;
using System.Linq;
using System;
 
public static class IEnumerableExtensions
{
    public static TSource FindMin<TSource, TResult>(this IEnumerable<TSource> self, Func<TSource, TResult> selector)
    {
        // Returns the first minimal element and throws on empty input; Min reruns for each
        // element, so cost grows quadratically.
        return self.First(c => selector(c).Equals(self.Min(selector)));
    }
 
    public static TSource FindMax<TSource, TResult>(this IEnumerable<TSource> self, Func<TSource, TResult> selector)
    {
        return self.First(c => selector(c).Equals(self.Max(selector)));
    }

    /// <summary>
    /// One element picked with UnityEngine.Random; default when the sequence is empty.
    /// </summary>
    public static TSource RandomAt<TSource>(this IEnumerable<TSource> self)
    {
        var list = self as IList<TSource> ?? self.ToList();
        if (list.Count == 0)
        {
            return default(TSource);
        }
        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    /// <summary>
    /// Shuffles the list itself and returns it.
    /// </summary>
    public static List<TSource> Shuffle<TSource>(this List<TSource> self)
    {
        for (int i = self.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            var tmp = self[i];
            self[i] = self[j];
            self[j] = tmp;
        }
        return self;
    }

    /// <summary>
    /// Removes the last element and returns it.
    /// </summary>
    public static TSource Pop<TSource>(this List<TSource> self)
    {
        var last = self[self.Count - 1];
        self.RemoveAt(self.Count - 1);
        return last;
    }
}
