/*
 * Default dialog state whose UI is a prefab carrying a controller component of type C. OnEnter
 * loads the prefab through DialogStateManager.NewDialogUI, which assigns the canvas through
 * SetBelongCavans, and the controller is then taken from the new object. Closing goes through
 * ChangeState, which lets the controller finish OnExit before the manager is told to switch or
 * close.
 */
using System;
using UnityEngine;

namespace uframework
{
    public abstract class DialogStateBase<C> : DialogStateAbstract where C: DialogControllerAbstract
    {
        protected Canvas belongCanvas;
        public  C DialogController;
        protected GameObject Dialog;
        public bool UnloadGuiOnExit;
        public bool isExiting;

        #region Api

        public override bool ChangeState(DialogStateInterface dialog, object data = null, bool UICloseImmediate = false,bool dirClose = false)
        {
            // While isExiting is true, the manager queues any new dialog instead of opening it
            // over this one.
            isExiting = true;
            DialogController.OnExit(
                () =>
                {
                    isExiting = false;
                    // When dirClose is set, the system path only despawns this state's canvas and
                    // calls OnExit. Otherwise the manager switches to dialog, and a null dialog
                    // closes this state and resumes the one below it.
                    if (dirClose) {
                        DialogStateManager.Instance.DirectChangeDialog2Null(this);
                    } else {
                        DialogStateManager.Instance.ChangeState(dialog, data);
                    }
                    
                }, UICloseImmediate, IsSingle());
            // Returns true at once, even when the controller calls back later.
            return true;
        }

		// 创建界面时, 屏蔽默认创建Canvas
		public override bool DontSpawnCavans {
			get{
				return false;
			}
		}

        public override bool IsExiting()
        {
            return isExiting;
        }

        public override bool OnAction(string action, object data = null)
        {
            return false;
        }

        public override Canvas GetBelongCavans()
        {
            return belongCanvas;
        }

        public override void SetBelongCavans(Canvas canvas)
        {
            belongCanvas = canvas;
            // Every canvas assigned to a state gets a 720 by 1440 reference resolution on its
            // CanvasScaler.
            belongCanvas.GetComponent<UnityEngine.UI.CanvasScaler>().referenceResolution = new UnityEngine.Vector2(720f, 1440f);
        }

        #endregion
        
        #region Life

        public override void OnEnter(object data = null)
        {
            LoadGui();
        }

        public override void OnPreExit(Action callabck)
        {
        }

        #endregion

        #region Helper

        protected void LoadGui()
        {
            // Stops a second OnEnter from instantiating another copy of the prefab.
            if (Dialog != null)
            {
                Debug.LogWarning("LoadGui dialog != null");
                return;
            }

            UnloadGuiOnExit = true;
            InstantiateDialog();
        }

        protected void InstantiateDialog() {
            Dialog = DialogStateManager.Instance.NewDialogUI(this, PrefabPath);
            DialogController = this.Dialog.GetComponent<C>();
        }

        public override bool CanAutoOpen()
        {
            return true;
        }

        public override void OnExit()
        {
        }

        public override bool IsOverride()
        {
            return false;
        }

        public override bool IsSingle()
        {
            return false;
        }

        public override bool IsBlockOther()
        {
            return false;
        }

        public override void PreloadSingle()
        {
            // The manager preloads only when IsSingle returns true, so with the default of false
            // this does nothing.
            DialogStateManager.Instance.PreloadDialogUI(this, PrefabPath);
        }


        #endregion
    }
}
