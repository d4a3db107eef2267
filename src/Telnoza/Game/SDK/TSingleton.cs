/*
 * Gives each class T one lazily created instance, built under a lock on first access to Instance.
 */
using System;

namespace Telnoza.Game.SDK
{
public class TSingleton<T> where T : class
{
    private static readonly object initLock = new object();
    private static T _instance;
    public static T Instance
    {
        get
        {
            lock (initLock)
            {
                if (null == _instance)
                {
                    System.Type t = typeof(T);
                    System.Reflection.ConstructorInfo[] ctors = t.GetConstructors();
                    // GetConstructors lists only public constructors, so T must declare only
                    // non-public ones; the true flag below lets Activator call such a constructor.
                    if (ctors.Length > 0)
                    {
                        throw new System.InvalidOperationException(String.Format("{0} has at least one accesible ctor making it impossible to enforce singleton behaviour", t.Name));
                    }
                    _instance = (T)Activator.CreateInstance(t, true);
                }
                return _instance;
            }
        }
    }
}
}
