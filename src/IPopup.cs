/*
 * Popup contract; Hide reports completion through a callback and can run silently.
 */
using System;
using UnityEngine.EventSystems;

public interface IPopup {
    void Show();
    void Hide(Action onHideEnd, bool silent = false);
    void SetActive(bool active);
    void OnBackgroundClick();
}
