/*
 * Contract for dialog animation: OnEnter takes an optional completion callback, while OnExit takes
 * none.
 */
using System;
using UnityEngine;

public interface DialogUIAnimateInterface 
{
    void OnEnter(Action onAnimCompleted = null);
    void OnExit();
}
