/*
 * Keeps one persistent instance that runs the current state each frame and routes named actions to
 * it. ChangeState exits the old state, closes any open dialog, then enters the new state with the
 * given data; a null state leaves no state active.
 */
using UnityEngine;

namespace uframework
{
	public class GameStateManager : MonoBehaviour 
	{
		static GameStateManager _instance;
        public static GameStateManager Instance {
			get {
				return _instance;
			}
		}
		protected static GameStateInterface _CurrentState;
        public static GameStateInterface CurrentState {
			get {
				return _CurrentState;
			}
		}
		public Transform gameStateParent;
		public GameUIControllerAbstract EnterUIController;

		void Awake() 
		{
			// A second copy destroys its own object, so the first instance stays the one returned
			// by Instance.
			if (_instance != null) {
				Destroy(gameObject);
				return;
			}
			_instance = this;
			DontDestroyOnLoad(this);
		}
		
		// Update is called once per frame
		void Update () {
			if (CurrentState != null) {
				CurrentState.OnUpdate ();
			}
		}
			
		public bool FireAction(string action,object data = null){
			return HandleAction (action,data);
		}
		
		public bool HandleAction(string action,object data = null){
			bool handled = false;
			if (CurrentState != null) {
				handled = CurrentState.OnAction (action, data);
			}
			// Unhandled actions, including any sent while no state is active, are logged as errors
			// and return false.
			if (!handled) {
				Debug.LogError (action + " not handled");
			}
			return handled;
		}

		public bool ChangeState(GameStateInterface newState, object data = null)
		{
			if (CurrentState != null) {
				CurrentState.OnExit ();
				_CurrentState = null;
			}
            DialogStateManager.Instance.CloseCurrentDialogIfPresent();
			if (newState == null) {
				return true;
			}
			_CurrentState = newState;
			newState.OnEnter (data);
			return true;
		}

		public void ChangeState<T>(object data = null) where T : GameStateAbstract, new() {			
			ChangeState(new T(), data);
		}
		
	}
}
