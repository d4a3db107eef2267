/*
 * Adds an extension method on Transform that destroys the GameObject of every direct child and
 * leaves the parent itself in place.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
namespace Telnoza.Game.SDK
{
    public static class UnityExtensions
    {
        /// <summary>
        /// 销毁该transform下的所有子节点
        /// </summary>
        public static void DestroyChild(this Transform parent)
        {
            // The children are copied to a list first. Destroy is deferred to the end of the
            // frame, so childCount stays the same for the rest of this frame.
            List<Transform> list = new List<Transform>();
            foreach (Transform trans in parent)
            {
                list.Add(trans);

            }
            for (int i = 0; i < list.Count; i++)
            {
                UnityEngine.Object.Destroy(list[i].gameObject);

            }
        }
    }
}
