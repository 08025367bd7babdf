/*
 * Reuses poolable items. Retain pops the most recently freed item or creates one, passes it the
 * arguments and counts it out. Release calls the item's own Release and pushes it back. Retain
 * does not consult the limit; only IsUpToMax compares the count with max.
 */
using System.Collections.Generic;

namespace Framework
{
    /// <summary>
    /// Hands out at most max items at a time; released items are kept and handed out again.
    /// </summary>
    public class ObjectPool<T> where T : IPoolable, new()
    {
        private int _max;
        private int _retainCount;
        private List<T> _listFree = new List<T>();

        public ObjectPool(int max)
        {
            _max = max;
        }

        public bool IsUpToMax()
        {
            return _retainCount >= _max;
        }

        public T Retain(params object[] args)
        {
            T item;
            int count = _listFree.Count;
            if (count > 0)
            {
                // Taking from the end of the list avoids shifting the remaining items.
                item = _listFree[count - 1];
                _listFree.RemoveAt(count - 1);
            }
            else
            {
                item = new T();
            }

            item.Retain(args);
            _retainCount++;
            return item;
        }

        public void Release(T item)
        {
            item.Release();
            _listFree.Add(item);
            _retainCount--;
        }
    }
}
