/*
 * Marks a two-step button used for tiers; it adds no behavior.
 */
using UnityEngine;

public class TierTwoStepButton : TwoStepButton { }
