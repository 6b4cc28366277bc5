/*
 * Declares a disposable, enumerable wrapper over an array of IDisposable items, with array, index
 * and length access plus members to exclude items from disposal and extract subsets.
 */
using global::System;
using global::System.Collections.Generic;

namespace SOLLAVEX.Configuration
{
    public interface IArrayDisposer<T> : IDisposable, IEnumerable<T> where T : IDisposable
    {
        T[] Value { get; }
        T this[int idx] { get; }
        int Length { get; }

        void ExcludeFromDispose(T t);
        void ExcludeFromDispose(IEnumerable<T> objs);
        IArrayDisposer<T> Extract(Func<T, bool> filter);
        T ExtractFirstOrDefault();
        T ExtractFirstOrDefault(Func<T, bool> filter);
    }
}
