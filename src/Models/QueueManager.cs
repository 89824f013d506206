/*
 * Keeps a bounded pool of reusable objects. GetObject returns queued objects in first-in order, or
 * builds a new one through T's parameterless constructor when the queue is empty, and Enqueue puts
 * objects back.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Norvetix.Models
{
    class QueueManager<T>
    {
        protected Queue<T> _queue;
        protected int _depth;

        public QueueManager(int depth = 100)
        {
            _depth = depth;

            _queue = new Queue<T>();
        }

        public int Count()
        {
            return _queue.Count();
        }

        public virtual T GetObject()
        {
            if (_queue.Count == 0)
            {
                return (T)Activator.CreateInstance(typeof(T));
            }
            else
            {
                return _queue.Dequeue();
            }
        }

        public virtual void Enqueue(T var)
        {
            // Once the queue holds _depth items, further objects are dropped rather than kept.
            if (_queue.Count < _depth)
            {
                _queue.Enqueue(var);
            }
        }        
    }    
}
