// A plain object pool for UiEffectListPool: Get reuses a released object or makes a new one.
using System;
using System.Collections.Generic;

namespace UiEffect
{
    public class UiEffectObjectPool<T> where T : new()
    {
        private readonly Stack<T> m_Stack = new Stack<T>();
        private readonly Action<T> m_OnGet, m_OnRelease;

        public UiEffectObjectPool(Action<T> onGet, Action<T> onRelease)
        {
            m_OnGet = onGet;
            m_OnRelease = onRelease;
        }

        public T Get()
        {
            T element = m_Stack.Count > 0 ? m_Stack.Pop() : new T();
            m_OnGet?.Invoke(element);
            return element;
        }

        public void Release(T element)
        {
            m_OnRelease?.Invoke(element);
            m_Stack.Push(element);
        }
    }
}
