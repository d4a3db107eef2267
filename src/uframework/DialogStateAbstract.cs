/*
 * Abstract contract for a dialog state driven by DialogStateManager. The API region covers the
 * prefab path, whether a canvas is created, and action handling. The life region covers the enter,
 * update, resume and exit calls plus the state's canvas. The helper region holds the flags the
 * manager checks before it opens, queues, preloads or closes a dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace uframework
{
    public abstract class DialogStateAbstract : DialogStateInterface
    {
        #region API

        //不创建默认Canvas
        public abstract bool DontSpawnCavans { get; }

        public abstract string PrefabPath { get; }
        public abstract bool OnAction(string action, object data = null);

        #endregion

        #region Life

        public abstract void OnEnter(object data = null);

        public abstract void OnExit();

        public abstract void OnUpdate();

        public abstract void OnResume(object data = null);

        public abstract void SetBelongCavans(Canvas cavans);

        public abstract Canvas GetBelongCavans();

        public abstract void OnPreExit(Action callabck);

        #endregion

        #region Helper

        public abstract bool CanAutoOpen();
        public abstract bool IsExiting();
        public abstract bool IsOverride();
        public abstract bool IsSingle();
        public abstract bool IsBlockOther();
        public abstract void PreloadSingle();
        public abstract bool ChangeState(DialogStateInterface dialog, object data = null, bool UICloseImmediate = false,bool dirClose = false);

        #endregion

        #region Object

        /// <summary>
        /// Equality stays reference-based, which the manager relies on when it compares states with
        /// == and removes them from lists.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return base.ToString();
        }

        #endregion
    }
}
