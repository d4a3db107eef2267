/*
 * Base behaviour that turns Unity mouse callbacks into a click. OnMouseDown arms isPointerDown and
 * OnMouseExit disarms it. OnMouseUpAsButton then calls OnMouseClick only if the pointer is still
 * armed and no UI is under it. Helpers instantiate prefabs and copy the prefab's name.
 */
using UnityEngine;

public abstract class VelravexBehaviour : MonoBehaviour {
    protected bool isPointerDown;

    public void OnMouseExit() {
        isPointerDown = false;
    }

    public virtual void OnMouseDown() {
        isPointerDown = true;
    }

    public void OnMouseUpAsButton() {
        if (VelravexInput.IsPointerNotOverUI() && isPointerDown) { OnMouseClick(); }
    }

    protected virtual void OnMouseClick() {
    }

    protected static GameObject InstantiateSame(GameObject prefab, Transform parent) {
        // Passing false as the third argument keeps the prefab's local transform relative to the
        // new parent.
        var go = Instantiate(prefab, parent, false);
        // Renaming drops the "(Clone)" suffix that Unity appends.
        go.name = prefab.name;
        return go;
    }

    protected GameObject InstantiateFromPool(Transform prefab, Transform parent) {
        return InstantiateSame(prefab.gameObject, parent);
    }

    protected GameObject InstantiateSame(GameObject prefab) {
        var go = Instantiate(prefab);
        go.name = prefab.name;
        return go;
    }
}
