/*
 * Platform flags computed once when the class is first used; Editor covers only the Windows and
 * macOS editors.
 */
using UnityEngine;

namespace Telnoza.Game.SDK
{
    public class Platform
    {
        public static bool Editor = Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor;
        public static bool Android = Application.platform == RuntimePlatform.Android;
        public static bool IOS = Application.platform == RuntimePlatform.IPhonePlayer;
    }
}
