/*
 * Keeps string-keyed items in a Dictionary for lookup and in a LinkedList for recency. The most
 * recently put or read item sits at the front, and eviction takes the back node and its key once
 * the list reaches capacity. Capacity is never below 10. Values returns either the dictionary's values or
 * the recency list, chosen by the constructor flag.
 */
using System.Collections.Generic;
using System.Linq;

public class LRUCache<T>
{
    private Dictionary<string, T> dict;
    private LinkedList<T> list;

    private int size;
    private bool isSequence;

    public LRUCache(int sz):this(sz, false)
    {
    }

    public LRUCache(int sz, bool isSq)
    {
        this.isSequence = isSq;
        // For example, new LRUCache<T>(4) gets a capacity of 10.
        this.size = sz < 10 ? 10 : sz;
        dict = new Dictionary<string, T>(size);
        list = new LinkedList<T>();
    }

    public int Size
    {
        get => size;
        set => size = value < 10 ? 10 : value;
    }

    public void Put(string key, T item)
    {
        T target;
        bool ret = dict.TryGetValue(key, out target);
        if (ret)
        {
            // LinkedList.Remove(T) drops the first node equal to the value, so list entries are
            // matched by equality rather than by key.
            list.Remove(target);
            dict[key] = item;
            list.AddFirst(item);
            return;
        }
        if (list.Count == size)
        {
            dict.Remove(dict.First(pair => EqualityComparer<T>.Default.Equals(pair.Value, list.Last.Value)).Key);
            list.RemoveLast();
        }

        dict[key] = item;
        list.AddFirst(item);
    }

    public T Get(string key)
    {
        T target;
        bool ret = dict.TryGetValue(key, out target);
        if (ret)
        {
            list.Remove(target);
            list.AddFirst(target);
            return target;
        }

        return default(T);
    }

    public ICollection<T> Values
    {
        get
        {
            if (isSequence)
            {
                return dict.Values;
            }

            return list;
        }
    }
}
