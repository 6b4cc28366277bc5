using System;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
    /// <summary>
    /// Class for extensions to arrays
    /// </summary>
    public static class ArrayDisposerExtension
    {
        /// <summary>
        /// Returns a disposer object for an array of disposable items
        /// </summary>
        /// <typeparam name="T">Type of array item</typeparam>
        /// <param name="arr">The array instance</param>
        /// <returns>Array disposer</returns>
        public static IArrayDisposer<T> GetDisposer<T>(this T[] arr) where T : IDisposable
        {
            // The disposer owns the array items; disposing it disposes them.
            return new WArrayDisposer<T>(arr);
        }

        /// <summary>
        /// Returns a disposer object for an array of disposable items. The object will dispose only items that match the condition provided.
        /// </summary>
        /// <typeparam name="T">Type of array item</typeparam>
        /// <param name="arr">The array instance</param>
        /// <param name="filter">Delegate to match disposed objects</param>
        /// <returns>Array disposer</returns>
        public static IArrayDisposer<T> GetDisposer<T>(this T[] arr, Func<T, bool> filter) where T : IDisposable
        {
            // Items rejected by the filter stay alive and remain the caller's to dispose.
            return new WArrayDisposer<T>(arr, filter);
        }
    }
}
