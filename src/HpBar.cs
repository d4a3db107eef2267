/*
 * Holds two public references assignable in the Inspector and contains no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class HpBar : MonoBehaviour
{
    public Transform container;
    public Image hpRemaining;
}
