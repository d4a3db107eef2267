/*
 * Reports whether the mouse position hits nothing by raycasting through the current EventSystem.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public static class VelravexInput {
    public static bool IsPointerNotOverUI() {
        var eventData = new PointerEventData(EventSystem.current) {
            position = new Vector2(Input.mousePosition.x, Input.mousePosition.y)
        };
        var results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, results);
        // Any hit from any registered raycaster counts as being over UI.
        return results.Count == 0;
    }
}
