/*
 * Base for screen UI that lists its actions, finds action buttons among its children and destroys
 * its own object on exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace uframework
{
    public abstract class GameUIControllerAbstract : UIBehaviour,GameUIControllerInterface
	{	
		public abstract string[] actions {
			get;
		}
		public virtual void OnEnter ()
		{
		}

		public virtual void OnExit(){
		
			GameObject.DestroyImmediate(this.gameObject);
		}

		public GameActionButton GetButtonByAction(string action){
			var buttons = GetComponentsInChildren<GameActionButton> ();
			foreach (var b in buttons) {
				// The first match wins; if none matches, an error is logged and null is returned.
				if (b.Action.Equals (action)) {
					return b;
				}
			}
			Debug.LogError (action + " action button not exist");
			return null;
		}
	}
}
