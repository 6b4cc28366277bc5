using System;

namespace SOLLAVEX.Configuration
{
    /// <summary>
    /// Obsolete. Do not use.
    /// </summary>
    [Obsolete("Usage of this object is deprecated")]
    public class BusyLampField : IDisposable
    {
        /// <summary>
        /// Nothing is held, so disposal has nothing to release.
        /// </summary>
        void IDisposable.Dispose()
        {
        }

        /// <summary>
        /// Obsolete. Do not use.
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Obsolete. Do not use.
        /// </summary>
        public DN Extension { get; set; }
    }
}
