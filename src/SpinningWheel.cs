/*
 * Lays out reward items around a wheel image and spins it to a random stop. AddItems rotates one
 * container per item by a step of 360 / numberOfItems. StartWheel picks a target angle and arms
 * the spin, and Update advances an eased internal clock and turns the wheel until the angle passes
 * the target. The stop angle is then mapped back to an item, and onRotationEnded fires once,
 * guarded by the finished flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SpinningWheel : VelravexBehaviour {
    private const float FULL_ANGLE = 360f;
    /// <summary>
    /// The target lands between 2520 and 2880 degrees.
    /// </summary>
    private const float MIN_ROTATIONS = 2520f; // 7 rotations
    private const float ROTATION_END_ANGLE = 1080f; // (3*360). End rotation
    private const float ANGLE_PRECISION = .1f;
    private const float MIN_EASE_COEFF = .005f;
    private const float MAX_EASE_COEFF = 2.5f;

    public Image wheel;
    public float fullRotationTimeSeconds = 1.5f;
    public GameObject wheelItemContainerPrefab;

    private float time, angleToMove, degPerSecond, oneItemRotation;
    private bool finished = true;
    private readonly List<RandomRewardItemModel> currentItems = new List<RandomRewardItemModel>();

    public OnRotationEnded onRotationEnded;

    private void Awake() {
        // With 8 items, each slot spans 45 degrees.
        oneItemRotation = FULL_ANGLE / GameService.WheelOfFortuneManager.numberOfItems;
        // At the default 1.5 seconds per turn this is 240 degrees per second before easing.
        degPerSecond = FULL_ANGLE / fullRotationTimeSeconds;
    }

    private void Update() {
        // The angle comes from the accumulated eased time, not from real elapsed time.
        var angle = time * degPerSecond;
        // The wheel keeps turning until the angle overshoots the target by 0.1 degrees. Before the
        // first StartWheel the target is 0, so the wheel creeps just past 0 and stops without a
        // callback, because finished starts true.
        if (angle - angleToMove < ANGLE_PRECISION) {
            SetTransformRotation(wheel.transform, angle);
            time += CalculateTimeStep(angle);
        } else {
            if (!finished) {
                finished = true;
                OnWheelRotationEnded(angle);
            }
        }
    }

    public void AddItems(List<RandomRewardItemModel> items) {
        SetTransformRotation(wheel.transform, 0);
        wheel.transform.RemoveAllChildren();

        currentItems.Clear();
        currentItems.AddRange(items);

        var counter = 0;
        foreach (var item in currentItems)
        {
            InstantiateContainer(item, counter * oneItemRotation);
            ++counter;
        }
    }

    private float CalculateTimeStep(float angle) {
        return Time.deltaTime * CalculateEaseCoefficient(angle);
    }

    private float CalculateEaseCoefficient(float angle) {
        // The coefficient is 2.5 (600 degrees per second by default) until the last 1080 degrees,
        // then it follows the sine ramp down to at least 0.005.
        return Mathf.Clamp(
            IsOnLastStage(angle) ? GenerateLastStageBonus(angle) : MAX_EASE_COEFF,
            MIN_EASE_COEFF, MAX_EASE_COEFF
        );
    }

    private bool IsOnLastStage(float angle) {
        return angle > angleToMove - ROTATION_END_ANGLE;
    }

    private float GenerateLastStageBonus(float angle) {
        // Maps the remaining 1080 to 0 degrees onto 90 to 0 degrees of sine. For example, with 540
        // degrees left the sine of 45 is about 0.707, which gives a coefficient of about 1.41. The
        // coefficient drops from 2 to 0.01 near the stop.
        var degreesLeft = (angleToMove - angle) / ROTATION_END_ANGLE * 90;
        var sin = Mathf.Sin(Mathf.Deg2Rad * degreesLeft);
        return 2 * Mathf.Clamp(sin, MIN_EASE_COEFF, 1);
    }

    public void StartWheel() {
        // A new System.Random is created on each spin.
        angleToMove = MIN_ROTATIONS + (float)new System.Random().NextDouble() * FULL_ANGLE;
        time = 0;
        finished = false;
    }

    private static void SetTransformRotation(Transform transform, float rotation) {
        var r = transform.eulerAngles;
        // Only the z angle changes; x and y are kept.
        transform.rotation = Quaternion.Euler(r.x, r.y, rotation);
    }

    private void InstantiateContainer(RandomRewardItemModel item, float rotation) {
        var go = InstantiateSame(wheelItemContainerPrefab, wheel.transform);
        var container = go.GetComponent<WheelItemContainer>();
        container.Init(item.itemSprite, item.GetItemDescription());
        SetTransformRotation(container.transform, rotation);
    }

    private void OnWheelRotationEnded(float angle) {
        // abs(angle % FULL_ANGLE - FULL_ANGLE) - the angle from start.
        // We add half * oneItemRotation since container's rotation one is in its center.
        var itemIndex = (int)((FULL_ANGLE - angle % FULL_ANGLE + oneItemRotation / 2f) / oneItemRotation) % currentItems.Count;
        var currentItem = currentItems[itemIndex];
        onRotationEnded?.Invoke(currentItem);
    }

    public delegate void OnRotationEnded(RandomRewardItemModel item);
}
