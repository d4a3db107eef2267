/*
 * Base component for a dialog prefab's controller. The dialog state calls OnExit and continues
 * closing only when the callback runs, and the default runs it at once.
 */
using System;
using UnityEngine.EventSystems;
using UnityEngine;

namespace uframework
{
	public abstract class DialogControllerAbstract: UIBehaviour, DialogControllerInterface
    {
        public abstract string[] actions { get; }
        public virtual void OnEnter() { }
        public virtual void OnExit(Action callback, bool Immediate = false,bool IsSingle = false)
        {
            callback();
        }
        
        public GameActionButton GetButtonByAction(string action)
        {
            // Only active objects are searched. The first button whose Action equals the argument
            // is returned; otherwise an error is logged and null is returned.
            var buttons = GetComponentsInChildren<GameActionButton>();

            foreach (var button in buttons)
            {
                if (button.Action.Equals(action))
                {
                    return button;
                }
            }
            
            Debug.LogError(action+" action button not exist");
            return null;
        }
    }
}
