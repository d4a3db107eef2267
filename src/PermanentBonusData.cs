/*
 * Serializable bonus config holding an icon, buy currency, a cost stored as text, and a value.
 */
using System;
using UnityEngine;

[Serializable]
public struct PermanentBonusData {
    public PermanentBonusType type;
    public Sprite icon;
    public Currency buyCurrency;
    public string cost;
    public float bonusValue;
}
