/*
 * Serializable record describing one icon ad. Copy returns a new instance with every field copied;
 * all fields are ints or immutable strings, so the copy shares nothing mutable with the source.
 */
using UnityEngine;

namespace Telnoza.Game.SDK
{
[System.Serializable]
public class IconAdInfo
{
    public int id;
    public string title;
    public string packageName;
    public int mediaType;
    public string iconUrl;
    public int value;
    public int originMediaType;

    public IconAdInfo Copy()
    {
        return new IconAdInfo()
        {
            id = id,
            title = title,
            packageName = packageName,
            mediaType = mediaType,
            iconUrl = iconUrl,
            value = value,
            originMediaType = originMediaType
        };
    }
}
}
