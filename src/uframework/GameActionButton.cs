/*
 * Button that raises a named action. RegisterClick stores the action name and its data, and the
 * IsSet and CanTrigger overrides allow clicks, presses and cancels only when the matching name is
 * set and CanTouch agrees. A Dialog-type click goes to DialogStateManager.FireAction, which offers
 * it to the focused and covered dialogs, while a Game-type click goes to GameStateManager. Down
 * and cancel report success without doing anything.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Telnoza.Game.SDK;
using Random = UnityEngine.Random;

namespace uframework
{
    [Serializable]
    public class GameActionButton: ButtonAbstract
    {
        /// <summary>
        /// An empty string means no action of that kind is set.
        /// </summary>
        private string DownGameAction = "";
        private string CancelGameAction = "";
        private string ClickGameAction = "";
        
        [HideInInspector] public ActionType ActionType;
        [HideInInspector] public string Action;
        [HideInInspector] public object _data;
        
        
        private const string Tag = "GameActionButton";

        public void RegisterClickData(object data)
        {
            this._data = data;
        }
        
        public void RegisterClick(string action, object data = null)
        {
            // Action and ClickGameAction are kept in step: the click check reads Action, and the
            // set check reads ClickGameAction.
            Action = action;
            ClickGameAction = action;
            UserActionData = data;
            _data = data;
        }

        public void UnregisterClick()
        {
            ClickGameAction = "";
            Action = "";
        }

        public void UnregisterCancel()
        {
            CancelGameAction = "";
        }

        public void UnregisterAll()
        {
            UnregisterClick();
            UnregisterCancel();
            // _data keeps its value; only the base UserActionData is cleared.
            UserActionData = null;
        }

        protected override void OnStartErrorCheck()
        {
            if (!IsClickActionSet() && !IsDownActionSet() && !IsCancelActionSet())
            {
            }
        }

        protected override bool IsDownActionSet()
        {
            return DownGameAction != "";
        }

        protected override bool IsCancelActionSet()
        {
            return CancelGameAction != "";
        }

        protected override bool IsClickActionSet()
        {
            return ClickGameAction != "";
        }

        

        protected override bool CanTriggerPointerDown()
        {
            // A press can start when either a down action or a click action is set, so click-only
            // buttons still receive pointer down.
            if (!IsDownActionSet() && !IsClickActionSet()) return false;

            if (!CanTouch()) return false;
            
            return true;
        }

        protected override bool CanTriggerPointerCancel()
        {
            if (!IsCancelActionSet()) return false;
            
            if (!CanTouch()) return false;

            return true;
        }

        protected override bool CanTriggerPointerClick()
        {
            // Checks Action rather than ClickGameAction, so a null or empty Action blocks the
            // click.
            if (string.IsNullOrEmpty(Action)) return false;

            if (!CanTouch()) return false;
            return true;
        }

        protected override bool FireActionDown()
        {
            return true;
        }

        protected override bool FireActionCancel()
        {
            return true;
        }

        protected override bool FireActionClick()
        {
            bool actionStatus = false;

            var animationBehavior = GetComponent<ButtonAnimationBehavior>();

            switch (ActionType)
            {
                case ActionType.Dialog:
                    var dialog = GetComponentInParent<DialogControllerAbstract>();
                    // A Dialog action needs a DialogControllerAbstract among the parents. Without
                    // one, an error is logged, false is returned and no click animation plays.
                    if (ActionType == ActionType.Dialog && dialog == null)
                    {
                        Debug.LogError(Action+" not found Dialog in parent");
                        return false;
                    }
                    // True only when the focused dialog or a covered one handled the action.
                    actionStatus = DialogStateManager.Instance.FireAction(Action, _data);
                    break;
                case ActionType.Game:
                    actionStatus = GameStateManager.Instance.FireAction(Action, _data);
                    break;
            }

            // The animation plays whether or not the action was handled. Any ActionType other than
            // Dialog or Game leaves actionStatus false.
            if (animationBehavior != null)
            {
                animationBehavior.OnClick();
            }

            return actionStatus;
        }
    }
}
