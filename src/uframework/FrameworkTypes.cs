/*
 * Declares the contracts of the UI framework: dialog states, dialog and game-UI controllers, and
 * game states, plus the action names dialogs exchange. Dialog states take actions by name with
 * optional data and keep the canvas they belong to. ChangeState moves from one dialog state to
 * another, with flags for an immediate or direct close.
 */
using System;
using UnityEngine;

namespace uframework
{
    public interface DialogStateInterface
    {
        bool DontSpawnCavans { get; }
        string PrefabPath { get; }
        bool OnAction(string action, object data = null);

        void OnEnter(object data = null);
        void OnExit();
        void OnUpdate();
        void OnResume(object data = null);
        void SetBelongCavans(Canvas cavans);
        Canvas GetBelongCavans();
        void OnPreExit(Action callabck);

        bool CanAutoOpen();
        bool IsExiting();
        bool IsOverride();
        bool IsSingle();
        bool IsBlockOther();
        void PreloadSingle();
        bool ChangeState(DialogStateInterface dialog, object data = null, bool UICloseImmediate = false, bool dirClose = false);
    }

    public interface DialogControllerInterface
    {
        string[] actions { get; }
        void OnEnter();
        /// <summary>
        /// Immediate skips the exit animation. IsSingle keeps the dialog hidden for reuse instead
        /// of destroying it, as AnimateDialogController does.
        /// </summary>
        void OnExit(Action callback, bool Immediate = false, bool IsSingle = false);
    }

    public interface GameUIControllerInterface
    {
        string[] actions { get; }
        void OnEnter();
        void OnExit();
    }

    public interface GameStateInterface
    {
        bool OnAction(string action, object data = null);
        void OnEnter(object data = null);
        void OnExit();
        void OnUpdate();
    }

    public abstract class GameStateAbstract : GameStateInterface
    {
        public abstract bool OnAction(string action, object data = null);
        public abstract void OnEnter(object data = null);
        public abstract void OnExit();
        public abstract void OnUpdate();
    }

    public enum ActionType
    {
        Dialog,
        Game
    }

    public delegate void IntCallBack(int value);

    public class DialogAction
    {
        /// <summary>
        /// These constants are the action strings passed to OnAction, and handlers match them by
        /// exact value.
        /// </summary>
        public const string DlgClose = "DlgClose";
        public const string DlgComfirm = "DlgComfirm";
        public const string DlgCancle = "DlgCancle";
    }

    public class ResTag
    {
        public const string SpecialDialog = "SpecialDialog";
    }
}
