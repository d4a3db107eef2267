/*
 * Starts hidden. After that, Show and Hide only toggle this object's active state.
 */
using UnityEngine;
public class Loading : MonoBehaviour
{
    void Awake()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
