/*
 * Abstract MonoBehaviour base: subclasses inherit a public slot index and must implement removal.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;
using DG.Tweening.Core;
using System.Runtime.CompilerServices;

namespace PK
{
    public abstract class InventoryCard :MonoBehaviour
    {
        public int cardSlotId;

        public abstract void RemoveSelf();
    }
}
