/*
 * Stack over a public List whose last element is the top, so callers can also scan it and remove
 * entries from the middle. Pop on an empty stack returns default(T).
 */
using System.Collections.Generic;

namespace uframework
{
	public class MyStack<T>
	{
		public List<T> list;

        public int Count => list.Count;

        public MyStack() => list = new List<T>();

		public T Pop()
		{
			if (list.Count == 0)
                return default(T);
            var result = list[list.Count - 1];
			list.RemoveAt(list.Count - 1);
            return result;
		}

        public void Push(T value)
        {
            list.Add(value);
        }
	}
}
