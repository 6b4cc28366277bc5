/*
 * Stages property edits by name before they reach a batch. Each entry pairs a property with
 * AddProp (create or change) or DeleteProp. SetProperty and DeleteProperty adjust entries,
 * GetPropertyByName and PatchAll give the view with pending edits applied, and
 * ApplyChanges(updater) hands every entry to the updater and then empties the cache. Subclasses
 * supply the stored-property lookup, creation of new properties and the parameterless
 * ApplyChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SOLLAVEX.Configuration.Interop;
using WBatchUpdater = SOLLAVEX.Configuration.PhoneSystem.WBatchUpdater;

namespace SOLLAVEX.Configuration
{
    internal enum PropTaskType
    {
        DeleteProp,
        AddProp
    }

    internal class PropTask<T> where T : IInternalProperty
    {
        public PropTaskType Type { get; set; }
        public T Property { get; set; }
    }

    internal abstract class PropertiesCache<T> : IDisposable where T : IInternalProperty, IDisposable
    {
        /// <summary>
        /// Keys are property names compared with the default, case-sensitive string comparer, so
        /// there is at most one pending task per name.
        /// </summary>
        protected Dictionary<String, PropTask<T>> _cache;

        public Dictionary<String, PropTask<T>> Cache { get { return _cache; } }

        protected PropertiesCache()
        {
            _cache = new Dictionary<string, PropTask<T>>();
        }

        abstract public T GetOriginalPropertyByName(string name);

        public bool SetProperty(String name, String value)
        {
            PropTask<T> task;
            if (_cache.TryGetValue(name, out task))
            {
                // A name marked for deletion is revived as an add or change; both branches return
                // true.
                if (task.Type == PropTaskType.DeleteProp)
                {
                    task.Type = PropTaskType.AddProp;
                }
                task.Property.InternalValue = value;
                return true;
            }
            else
            {
                T p = GetOriginalPropertyByName(name);
                if (p == null)
                {
                    p = CreateNew(name);
                    p.InternalType = PropertyType.String;
                    p.InternalDescription = "";
                }

                p.InternalValue = value;
                _cache.Add(name, new PropTask<T>() { Property = p, Type = PropTaskType.AddProp });
                return true;
            }
        }

        /// <summary>
        /// Unlike the two-argument overload, type and description are always overwritten.
        /// </summary>
        public bool SetProperty(String name, String value, PropertyType type, string desc)
        {
            PropTask<T> task;
            if (_cache.TryGetValue(name, out task))
            {
                if (task.Type == PropTaskType.DeleteProp)
                {
                    task.Type = PropTaskType.AddProp;
                }

                task.Property.InternalValue = value;
                task.Property.InternalType = type;
                task.Property.InternalDescription = desc;

                return true;
            }
            else
            {
                T p = GetOriginalPropertyByName(name);
                if (p == null)
                {
                    p = CreateNew(name);
                }
                p.InternalType = type;
                p.InternalValue = value;
                p.InternalDescription = desc;

                _cache.Add(name, new PropTask<T>() { Property = p, Type = PropTaskType.AddProp });
                return true;
            }
        }

        abstract public T CreateNew(string name);

        abstract public void ApplyChanges();

        public T GetPropertyByName(string name)
        {
            PropTask<T> task;
            if (_cache.TryGetValue(name, out task))
            {
                // A pending delete hides the stored property and yields default(T), null for
                // reference types; names with no pending task fall through to the stored lookup.
                if (task.Type == PropTaskType.DeleteProp) return default(T);
                return task.Property;
            }
            return GetOriginalPropertyByName(name);
        }

        public IEnumerable<T> PatchAll(IEnumerable<T> all)
        {
            // Pending adds come first, then the given properties minus every property held in the
            // cache, added or deleted, as judged by T's equality; Except also drops duplicates.
            // Example: given a and b, with a pending delete of a and an add of c, the result is c
            // then b.
            return _cache.Where(x => x.Value.Type == PropTaskType.AddProp).Select(x => x.Value.Property).Concat(all.Except(_cache.Select(x => x.Value.Property)));
        }

        public void ApplyChanges(WBatchUpdater updater)
        {
            foreach (var task in _cache)
            {
                if (task.Value.Type == PropTaskType.DeleteProp)
                {
                    updater.apply_delete(task.Value.Property.NativeObject);
                }
                else
                {
                    updater.apply_changes(task.Value.Property.NativeObject);
                }
            }
            // Emptying the cache afterwards keeps the same edits from being applied twice; Dispose
            // only clears the dictionary and does not dispose the properties.
            Dispose();
        }

        public bool DeleteProperty(String name)
        {
            PropTask<T> task;
            if (_cache.TryGetValue(name, out task))
            {
                if (task.Type == PropTaskType.DeleteProp)
                {
                    return false;
                }

                // A pending add over a stored property becomes a delete. A pending add with no
                // stored property existed only in the cache, so it is disposed and dropped, and
                // nothing reaches the batch.
                var p = GetOriginalPropertyByName(name);
                if (p != null)
                {
                    task.Type = PropTaskType.DeleteProp;
                }
                else
                {
                    task.Property.Dispose();
                    _cache.Remove(name);
                }

                return true;
            }
            else
            {
                // With no pending task, only a stored property can be marked for deletion; an
                // unknown name returns false.
                var p = GetOriginalPropertyByName(name);
                if (p != null)
                {
                    _cache.Add(name, new PropTask<T>() { Type = PropTaskType.DeleteProp, Property = p });
                    return true;
                }
            }
            return false;
        }

        public void Dispose()
        {
            _cache.Clear();
        }
    }
}
