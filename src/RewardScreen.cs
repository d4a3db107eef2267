/*
 * Reward popup view. Init sets the icon and description; Show activates the group, punch-scales
 * it, fades it in over 0.15 seconds and plays the open sound; Hide fades it out.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RewardScreen : MonoBehaviour
{
    public CanvasGroup group;
    public Image rewardIcon;
    public TextMeshProUGUI itemDescription;

    public void Init(Sprite icon, string rewardDescription)
    {
        rewardIcon.sprite = icon;
        itemDescription.text = rewardDescription;
    }

    public void Show()
    {
        group.gameObject.SetActive(true);

        transform.DOPunchScale(Vector3.one * 0.5f, 0.15f, 10);
        group.DOFade(1, 0.15f);
        GameService.AudioManager.PlayOneShot("open_popup");
    }

    public void Hide()
    {
        // Deactivation waits for the fade to complete so the fade-out stays visible.
        group.DOFade(0, 0.15f).OnComplete(() => {
            group.gameObject.SetActive(false);
        });
    }
}
