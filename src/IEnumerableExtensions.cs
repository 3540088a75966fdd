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
}
