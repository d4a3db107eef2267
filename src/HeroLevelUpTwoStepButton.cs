/*
 * Marks a two-step button for hero level-up; it adds no behavior.
 */
using UnityEngine;

public class HeroLevelUpTwoStepButton : TwoStepButton { }
