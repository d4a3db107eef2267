/*
 * Static wrappers that add a tag to messages and write them to the Unity console only in debug
 * mode. The debug flag is worked out on the first log call and cached, so later changes to its
 * sources have no effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Telnoza.Game.SDK
{
    public class Log
    {
        const string TAG = "FGLog: ";

        static bool init;
        static bool debugModel;
        static bool DebugModel
        {
            get
            {
                if (!init)
                {
                    // Either source being true turns logging on.
                    debugModel = Torvator.UBase.Instance.IsDebug() || TelnozaGameSDK.IsDebug;
                    init = true;
                }
                return debugModel;
            }
        }


        public static void LogNormal(System.Object obj)
        {
            if (DebugModel)
               Debug.Log(TAG + obj);
        }

        public static void LogError(System.Object obj)
        {
            if (DebugModel)
                Debug.LogError(TAG + obj);
        }

        public static void LogWarning(System.Object obj)
        {
            if (DebugModel)
                Debug.LogWarning(TAG + obj);
        }

        public static void LogStack()
        {
            // Goes through LogError, so the stack trace is printed only in debug mode.
            LogError("Stack Info:" + new System.Diagnostics.StackTrace());
        }

    }
}
