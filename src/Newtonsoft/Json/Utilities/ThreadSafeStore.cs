/*
 * Caches one value per key, made by the creator function the constructor requires, so each key is
 * normally computed once and then reused. Get reads the current dictionary without taking the lock
 * and calls AddValue only on a miss. AddValue never changes a dictionary that readers can already
 * see. Under the lock it builds a new copy and swaps it in, so a reader always sees a complete
 * dictionary.
 */
using System;
using System.Collections.Generic;

namespace Newtonsoft.Json.Utilities
{
    internal class ThreadSafeStore<TKey, TValue>
    {
        private readonly object _lock = new object();
        private Dictionary<TKey, TValue> _store;
        private readonly Func<TKey, TValue> _creator;

        public ThreadSafeStore(Func<TKey, TValue> creator)
        {
            if (creator == null)
            {
                throw new ArgumentNullException("creator");
            }
            _creator = creator;
        }

        public TValue Get(TKey key)
        {
            if (_store == null)
            {
                return AddValue(key);
            }

            TValue value;
            if (!_store.TryGetValue(key, out value))
            {
                return AddValue(key);
            }

            return value;
        }

        private TValue AddValue(TKey key)
        {
            // The creator runs outside the lock, so two threads missing the same key may both call
            // it. Only the first result is stored, and both threads get that one.
            TValue value = _creator(key);

            lock (_lock)
            {
                if (_store == null)
                {
                    _store = new Dictionary<TKey, TValue> { [key] = value };
                }
                else
                {
                    // double check locking
                    TValue checkValue;
                    if (_store.TryGetValue(key, out checkValue))
                    {
                        return checkValue;
                    }
                    var dict = new Dictionary<TKey, TValue>(_store);
                    dict[key] = value;

                    _store = dict;
                }

                return value;
            }
        }
    }
}
