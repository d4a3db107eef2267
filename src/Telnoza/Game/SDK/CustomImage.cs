/*
 * Acts as a standard UI Image; the material override only returns the base result.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Telnoza.Game.SDK
{
    public class CustomImage: Image
    {
        public override Material GetModifiedMaterial(Material baseMaterial)
        {
            return base.GetModifiedMaterial(baseMaterial);
        }
    }
}
