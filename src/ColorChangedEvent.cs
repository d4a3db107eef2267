/*
 * UnityEvent types that pass a Color, or three float values, to their listeners.
 */
using System;
using UnityEngine.Events;
using UnityEngine;

[Serializable]
public class ColorChangedEvent : UnityEvent<Color> {}

public class HSVChangedEvent : UnityEvent<float, float, float> { }
