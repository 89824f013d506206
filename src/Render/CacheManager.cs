/*
 * Stores objects of type T under integer frame indices, folding each index modulo a cycle length,
 * so with a cycle of 10 index 23 reads and writes slot 3; a cycle of 0 leaves indices as given. A
 * slot holds either its own object or a reference to another slot, and lookups follow references
 * until they reach a slot that owns its object. Changing the cycle or disposing clears the store,
 * and when T implements IDisposable, clearing disposes each owned object once.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Norvetix.Render
{
    public class CacheManager<T> : IDisposable
    {
        private bool _isDisposable;

        int _cycle;

        /// <summary>
        /// An index equal to the slot's key marks an owned object; any other value is the folded
        /// key this slot refers to.
        /// </summary>
        struct Element<U>
        {
            public int index;
            public U obj;
        }

        Dictionary<int, Element<T>> _dict = new Dictionary<int, Element<T>>();

        public CacheManager(int cycle = 0)
        {
            _cycle = cycle;

            // Checked once from the type, so Clear can choose between disposing and plain clearing
            // without testing each element.
            _isDisposable = typeof(IDisposable).IsAssignableFrom(typeof(T));
        }      

        #region Disposable

        ~CacheManager()
        {
            Dispose(false);
        }

        protected bool disposed = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    Clear();
                }

                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        public void Reset(int cycle = 0)
        {
            Clear();

            _cycle = cycle;
        }

        /// <summary>
        /// Unlike Reset, a call with the current cycle keeps the stored objects.
        /// </summary>
        public void SetCycle(int cycle = 0)
        {
            if (cycle != _cycle)
            {
                Clear();

                _cycle = cycle;
            }
        }

        public void Clear()
        {
            if (_isDisposable)
            {
                DisposeElements();
            }
            else
            {
                _dict.Clear();
            }
        }

        public void DisposeElements()
        {
            // Keys are copied to a list first because entries are removed during the loop.
            foreach (var key in _dict.Keys.ToList())
            {
                // Only an entry's own object is disposed; a reference entry shares another's.
                T obj = _dict[key].index == key ? _dict[key].obj : default(T);

                _dict.Remove(key);

                IDisposable disposable = (IDisposable)obj;
                if (disposable != null) disposable.Dispose();
            }
        }

        private int RelIndex(int idx)
        {
            if (_cycle != 0)
            {
                // The C# remainder keeps the sign, so with a cycle of 10 an index of -3 stays -3
                // rather than becoming 7.
                return idx % _cycle;
            }

            return idx;
        }

        public virtual bool ContainsKey(int idx)
        {
            return _dict.ContainsKey(RelIndex(idx));
        }

        public int Count
        {
            get { return GetCount(); }
        }

        /// <summary>
        /// Counts reference slots as well as owned ones.
        /// </summary>
        public virtual int GetCount()
        {
            return _dict.Count;
        }

        public T this[int idx]
        {
            get { return Get(idx); }
            set { CacheObject(idx, value); }            
        }

        public virtual T Get(int idx)
        {            
            T v;
            if (TryGetValue(idx, out v))
            {
                return v;
            }

            return default(T);
        }

        public virtual bool TryGetValue(int idx, out T value)
        {
            idx = RelIndex(idx);

            Element<T> v;

            if (_dict.TryGetValue(idx, out v))
            {
                if (v.index == idx)
                {
                    value = v.obj;

                    return true;
                }
                else
                {
                    // A reference slot recurses on its target key, and a target that is itself a
                    // reference is followed in turn. A target missing from the store ends the
                    // lookup with false.
                    return TryGetValue(v.index, out value);
                }                
            }

            value = default(T);

            return false;
        }

        public virtual void CacheObject(int idx, T obj)
        {
            idx = RelIndex(idx);

            // A replaced entry is removed without disposing the object it held.
            if (_dict.ContainsKey(idx))
            {
                _dict.Remove(idx);
            }

            Element<T> v = default(Element<T>);

            v.index = idx;
            v.obj = obj;

            _dict.Add(idx, v);
        }

        /// <summary>
        /// existing is stored folded, so a reference to an index that folds to idx itself ends
        /// the lookup there. It is resolved only when the entry is looked up.
        /// </summary>
        public virtual void CacheRef(int idx, int existing)
        {
            idx = RelIndex(idx);

            if (_dict.ContainsKey(idx))
            {
                _dict.Remove(idx);
            }

            Element<T> n = default(Element<T>);

            n.index = RelIndex(existing);

            _dict.Add(idx, n);
        }
    }    
}
