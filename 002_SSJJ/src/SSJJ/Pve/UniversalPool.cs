using System;
using System.Collections.Generic;

namespace SSJJ.Pve
{
    /// <summary>
    /// A pool of reusable objects built from four callbacks: create a new item, destroy an item,
    /// prepare an item handed out by Get, and put away an item given back by Return.
    /// Destroy destroys every item the pool has made.
    /// </summary>
    public class UniversalPool<T> where T : class
    {
        private Func<T> create;
        private Action<T> destroy;
        private Action<T> onGet;
        private Action<T> onRelease;
        private readonly Stack<T> free = new Stack<T>();
        private readonly List<T> all = new List<T>();

        public static UniversalPool<T> Create(Func<T> create, Action<T> destroy, Action<T> onGet, Action<T> onRelease)
        {
            return new UniversalPool<T> { create = create, destroy = destroy, onGet = onGet, onRelease = onRelease };
        }

        public T Get()
        {
            T item = free.Count > 0 ? free.Pop() : null;
            if (item == null)
            {
                item = create();
                all.Add(item);
            }
            if (onGet != null) onGet(item);
            return item;
        }

        public void Return(T item)
        {
            if (item == null || free.Contains(item)) return;
            if (onRelease != null) onRelease(item);
            free.Push(item);
        }

        public void Destroy()
        {
            foreach (T item in all)
            {
                if (item != null && destroy != null) destroy(item);
            }
            all.Clear();
            free.Clear();
        }
    }
}
