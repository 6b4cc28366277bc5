using System;

namespace SOLLAVEX.Configuration
{
    /// <summary>
    /// A value read once on first use and cached; an assigned value is kept until Save hands it to
    /// the writer. Original is the value as read, whatever was assigned since.
    /// </summary>
    internal class LazyEx<T>
    {
        private readonly Func<T> reader;
        private readonly Action<T> writer;
        private T original;
        private bool originalRead;
        private T value;

        public LazyEx(Func<T> reader) : this(reader, null) { }

        public LazyEx(Func<T> reader, Action<T> writer)
        {
            this.reader = reader;
            this.writer = writer;
        }

        public bool IsValueCreated { get; private set; }
        public bool IsValueChanged { get; private set; }

        public T Original
        {
            get
            {
                if (!originalRead)
                {
                    original = reader();
                    originalRead = true;
                }
                return original;
            }
        }

        public T Value
        {
            get
            {
                if (!IsValueCreated && !IsValueChanged)
                {
                    value = Original;
                    IsValueCreated = true;
                }
                return value;
            }
            set
            {
                this.value = value;
                IsValueChanged = true;
            }
        }

        public void Reset()
        {
            original = value = default(T);
            originalRead = IsValueCreated = IsValueChanged = false;
        }

        /// <summary>
        /// Writes the cached value, read or assigned; nothing is written when nothing was cached.
        /// </summary>
        public void SaveNoReset()
        {
            if (writer != null && (IsValueCreated || IsValueChanged))
                writer(value);
        }

        /// <summary>
        /// Writes the cached value and drops it; Original stays as read (deletelist and
        /// Wexternalline.after_batch_delete go over the records as loaded after the list is saved).
        /// </summary>
        public void Save()
        {
            SaveNoReset();
            value = default(T);
            IsValueCreated = IsValueChanged = false;
        }
    }
}
