/*
 * Empty component with no members; its shared Instance lives on the persistent manager object.
 */
using UnityEngine;

namespace Telnoza.Game.SDK
{
    public class CoroutineHelper : MonoSingletonBase<CoroutineHelper>
    {
    }
}
