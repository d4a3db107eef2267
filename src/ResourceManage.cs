/*
 * Static wrapper that loads an asset of type T from a Resources folder path through
 * Resources.Load.
 */
using UnityEngine;

public class ResourceManage
{
    public static T Load<T>(string path) where T:Object
    {
        return Resources.Load<T>(path);
    }
}
