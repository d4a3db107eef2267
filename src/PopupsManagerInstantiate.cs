using UnityEngine;

public partial class PopupsManager
{
    // The popup is made under this manager, with the background behind its content; Popup.Start
    // then queues it through Show.
    public T InstantiatePopup<T>(GameObject prefab) where T : Component
    {
        var popup = Instantiate(prefab, transform, false);
        popup.name = prefab.name;
        Instantiate(backgroundPrefab, popup.transform, false).transform.SetAsFirstSibling();
        return popup.GetComponent<T>();
    }
}
