/*
 * Static helpers shared across the game: position conversion between world, screen and canvas
 * space, transform and layer utilities, string formatting, a reversible character shift, random
 * ordering, and DOTween animations for punching, pulsing, showing and hiding UI. The tween helpers
 * call DOComplete first, so a new animation starts from a known state instead of stacking on one
 * still running.
 */
using QuickEngine.Extensions;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using Spine.Unity;
using TMPro;
using System;
using UnityEngine.UI;
using DG.Tweening;

public static class ExtensionMethods
{
    /// <summary>
    /// Shift applied to every character by Encode and undone by Decode.
    /// </summary>
    private const int ENCODE_DISTANCE = 3;

    private const float SHOW_ANIMATION_TIME = .2f;
    private const float FADE_ANIMATION_TIME = .35f;

    /// <summary>
    /// Alpha targets used by the CanvasGroup version of SetVisible.
    /// </summary>
    private const float FADE_INVISIBLE = 0;
    private const float FADE_VISIBLE = 1;

    public enum Direction
    {
        UP,
        DOWN
    }
    /// <summary>
    /// Overlay canvases get the raw screen point of the world position, and camera canvases get
    /// that point projected onto the canvas plane in world space. World-space canvases fall through
    /// to Vector3.zero.
    /// </summary>
    public static Vector3 CalculatePositionFromTransformToRectTransform(this Canvas _Canvas, Vector3 _Position, Camera _Cam)
    {
        var anchorPosition = Vector3.zero;

        //Convert current world position to canvas position.
        if (_Canvas.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            anchorPosition = _Cam.WorldToScreenPoint(_Position);
        }
        else if (_Canvas.renderMode == RenderMode.ScreenSpaceCamera)
        {
            Vector2 canvasPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(_Canvas.transform as RectTransform, _Cam.WorldToScreenPoint(_Position), _Cam, out canvasPos);
            anchorPosition = _Canvas.transform.TransformPoint(canvasPos);
        }

        return anchorPosition;
    }

    public static Vector3 GetMousePosition(this Canvas _Canvas)
    {
        var anchorPosition = Vector3.zero;

        if (_Canvas.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            anchorPosition = Input.mousePosition;
        }
        else if (_Canvas.renderMode == RenderMode.ScreenSpaceCamera || _Canvas.renderMode == RenderMode.WorldSpace)
        {
            Vector2 canvasPos;
            // Camera and world-space canvases use the canvas's own worldCamera, unlike the other
            // converters, which take a camera argument.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(_Canvas.transform as RectTransform, Input.mousePosition, _Canvas.worldCamera, out canvasPos);
            anchorPosition = _Canvas.transform.TransformPoint(canvasPos);
        }

        return anchorPosition;
    }
    public static Vector3 CalculatePositionFromRectTransformToTransform(this Canvas _Canvas, Vector3 _Position, Camera _Cam)
    {
        //convert current canvas position to world position
        var anchorPosition = Vector3.zero;
        if (_Canvas.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            // Here _Position is read as a screen point whose z is the distance from the camera.
            anchorPosition = _Cam.ScreenToWorldPoint(_Position);
        }
        else if (_Canvas.renderMode == RenderMode.ScreenSpaceCamera)
        {
            RectTransformUtility.ScreenPointToWorldPointInRectangle(_Canvas.transform as RectTransform, _Cam.WorldToScreenPoint(_Position), _Cam, out anchorPosition);
        }
        return anchorPosition;
    }
    /// <summary>
    /// Removes all the children of the transform.
    /// </summary>
    /// <param name="container"></param>
    public static void RemoveAllChildren(this Transform container)
    {
        foreach (Transform child in container)
        {
            // Destroy takes effect at the end of the frame, so the loop still visits every child.
            UnityEngine.Object.Destroy(child.gameObject);
        }
    }

    public static string EnumToString(this object enumString)
    {
        // For example, GOLD_COINS becomes gold coins before title casing.
        return enumString.ToString().Replace("_", " ").ToLower().ToTitleCase();
    }

    public static void DODefaultPunchScale(this Transform transform, float duration = .2f)
    {
        // Completing earlier tweens first resets the scale, so repeated punches don't drift. The
        // punch adds 0.2 on each axis, with vibrato 10 and elasticity 1.
        transform.DOComplete();
        transform.DOPunchScale(new Vector3(.2f, .2f, .2f), duration, 10, 1);
    }

    #region Encode & Decode

    /// <summary>
    /// Caesar cipher encryption of string
    /// </summary>
    /// <param name="s">String to encrypt</param>
    /// <returns>Encrypted string</returns>
    public static string Encode(this string s)
    {
        return new string(s.Reverse().Select(ch => (char)(ch - ENCODE_DISTANCE)).ToArray());
    }

    /// <summary>
    /// Caesar cipher decryption of string
    /// </summary>
    /// <param name="s">String to decrypt</param>
    /// <returns>Decrypted string</returns>
    public static string Decode(this string s)
    {
        return new string(s.Reverse().Select(ch => (char)(ch + ENCODE_DISTANCE)).ToArray());
    }
    #endregion

    public static IEnumerable<T> WithRandomOrder<T>(this IEnumerable<T> target)
    {
        // OrderBy takes one random key per element, and the query is deferred, so each enumeration
        // yields a new order.
        return target.OrderBy(x => UnityEngine.Random.value);
    }

    public static IEnumerable<T> WithRandomOrder<T>(this IEnumerable<T> target, RandomNumberGenerator random)
    {
        // Keys come from the given generator, so the order follows that generator's sequence.
        return target.OrderBy(x => random.Value());
    }


    public static void LookAtRotation(this Transform t, Vector3 otherPosition)
    {
        t.up = otherPosition - t.position;
    }


    public static void SetLayerRecursively(this GameObject obj, int layer)
    {

        // Recursion covers the whole hierarchy, including inactive children.
        obj.layer = layer;

        foreach (Transform child in obj.transform)
        {
            SetLayerRecursively(child.gameObject, layer);
        }
    }

    public static string ConvertHighlightToColour(this string stringToConvert, string colour)
    {
        // colour is a hex value without the leading '#'; each highlight tag becomes a matching
        // color tag.
        return stringToConvert.Replace("<highlight>", $"<color=#{colour}>").Replace("</highlight>", "</color>");
    }

    public static bool HasAnimation(this SkeletonGraphic graphic, int trackIndex)
    {
        // A missing track entry or animation makes the left side null, and null == false is false,
        // so the method returns false.
        return graphic.AnimationState.GetCurrent(trackIndex)?.animation?.name.IsNullOrEmpty() == false;
    }

    public static void DOYoyoScale(this Transform transform, Direction direction)
    {
        // Loops forever between the current scale and 1.01 or 0.95, one second each way, until the
        // transform's tweens are killed.
        var scale = direction == Direction.UP ? Vector3.one * 1.01f : Vector3.one * 0.95f;
        transform.DOScale(scale, 1).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
    }
    public static string ToTitleCaseInvariant(this object o)
    {
        return o.ToString().ToLower().ToTitleCase();
    }

    public static string ToTitleCaseInvariantNoDashes(this object o)
    {
        // Replaces underscores, not dashes, before title casing.
        return o.ToString().Replace("_", " ").ToTitleCaseInvariant();
    }

    public static string ConcatToString<T, U>(this Dictionary<T, U> dict)
    {
        string log = "";
        if (dict != null)
            dict.ToList().ForEach(d => { log += $" {d.Key?.ToString().ToLower()}: {d.Value} --- "; });

        return log;
    }

    public static void SetVisible(this CanvasGroup canvasGroup, bool visible, bool animate)
    {
        // Without animation any running fade is completed, alpha jumps to the target and the active state changes.
        if (!animate)
        {
            canvasGroup.DOComplete();
            canvasGroup.alpha = visible ? FADE_VISIBLE : FADE_INVISIBLE;
            canvasGroup.gameObject.SetActive(visible);
            return;
        }

        // Runs only when alpha is not already at the target, so showing a group that is at alpha 1
        // does nothing, even if the group is inactive.
        if ((visible && canvasGroup.alpha < 1) || (!visible && canvasGroup.alpha > 0))
        {
            // Raycasts stay off during the fade, which always restarts from the opposite extreme,
            // e.g. fading in from alpha 0.5 first jumps to 0.
            canvasGroup.blocksRaycasts = false;
            canvasGroup.gameObject.SetActive(true);
            canvasGroup.DOComplete();
            canvasGroup.alpha = visible ? FADE_INVISIBLE : FADE_VISIBLE;
            canvasGroup.DOFade(visible ? FADE_VISIBLE : FADE_INVISIBLE, FADE_ANIMATION_TIME)
                .SetEase(Ease.InOutSine)
                .OnComplete(() =>
                {
                    // Raycasts and the final active state are restored only after the fade ends.
                    canvasGroup.blocksRaycasts = true;
                    canvasGroup.gameObject.SetActive(visible);
                });
        }
    }

    public static void SetVisible(this Transform transform, bool visible, bool animate)
    {
        if (!animate)
        {
            transform.gameObject.SetActive(visible);
            return;
        }

        transform.gameObject.SetActive(true);
        transform.DOComplete();
        // Both directions restart from a fixed scale. Showing grows from 0.4 to 1 in 0.2 s with
        // overshoot; hiding shrinks from 1 to 0.4 in 0.1 s and then deactivates.
        transform.localScale = visible ? Vector3.one * 0.4f : Vector3.one;
        if (visible)
        {
            transform.DOScale(Vector3.one, SHOW_ANIMATION_TIME).SetEase(Ease.InOutBack);
        }
        else
        {
            transform.DOScale(Vector3.one * 0.4f, 0.1f)
                .SetEase(Ease.OutQuad)
                .OnComplete(() => transform.gameObject.SetActive(false));
        }
    }

    public static double RoundOff(this double i)
    {
        // Rounds to the nearest ten using Math.Round's default banker's rounding: 24 gives 20, 35
        // gives 40, but 25 gives 20.
        return Math.Round(i / 10.0) * 10.0;
    }
}
