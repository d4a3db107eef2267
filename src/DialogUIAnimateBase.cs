/*
 * Concrete dialog classes derive from this, implement OnEnter and OnExit, and use these
 * Inspector-editable scale and duration fields to animate BackGroundRectTransform.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class DialogUIAnimateBase : UIBehaviour, DialogUIAnimateInterface
{
    public RectTransform BackGroundRectTransform;
    //之前DOTweenAnimation可配置的参数，现使用代码控制动画，保证动画的效果（小大小）统一不受影响
    [SerializeField] public Vector3 DefaultValue = Vector3.zero;
    [SerializeField] public Vector3 EnterValue = Vector3.one;
    [SerializeField] public Vector3 ExitValue = Vector3.zero;
    [SerializeField] public float EnterDuration = 0.3f;
    [SerializeField] public float ExitDuration = 0.3f;

    /// <summary>
    /// Only OnEnter accepts a completion callback, which callers may omit; OnExit has no such
    /// parameter.
    /// </summary>
    public abstract void OnEnter(Action onAnimCompleted = null);
    public abstract void OnExit();
}
