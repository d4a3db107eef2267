/*
 * Gives static access to the scene's LaunchGateController. It finds and caches the controller on
 * first use, then forwards show requests and done-event subscriptions to it. When no controller is
 * found, it logs an error and does nothing.
 */
using System;
using UnityEngine;

namespace Velravex.LaunchGate
{
    public static class LaunchGateService
    {
        private static LaunchGateController LaunchGateController
        {
            get
            {
                // Unity's null check treats a destroyed controller as null, so the cache is
                // refilled. FindObjectOfType skips inactive objects, so a controller that closed
                // before the first lookup is not found.
                if (_launchGate == null)
                {
                    _launchGate = GameObject.FindObjectOfType<LaunchGateController>();    
                }
                return _launchGate;
            }
        }

        private static LaunchGateController _launchGate;

        public static void ShowLaunchGateIfNeeded()
        {
            if (!IsLaunchGateAvailable())
            {
                return;
            }

            LaunchGateController.TryToShowLaunchGate();
        }

        public static void RegisterForLaunchGateDoneEvent(Action callback)
        {
            if (!IsLaunchGateAvailable())
            {
                return;
            }

            _launchGate.OnLaunchGateDone += callback;
        }

        private static bool IsLaunchGateAvailable()
        {
            if (LaunchGateController == null)
            {
                Debug.LogError("[LaunchGate] LaunchGateController was not found. Add LaunchGate.prefab to your scene");
            }

            return LaunchGateController != null;
        }
    }
}
