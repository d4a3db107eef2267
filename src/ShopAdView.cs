/*
 * Shows one ad-shop item card. Init stores the model, sets the sprite and formatted description,
 * and toggles the unavailable overlay and the bought marker. SetAvailable can be called again
 * later to refresh the overlay alone.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

public class ShopAdView : VelravexBehaviour
{
    public GameObject unavailableView;
    public GameObject boughtImage;
    public Image cardImage;
    public TextMeshProUGUI amountText;
    
    private ShopAdItemModel model;

    public ShopAdItemModel Model
    {
        get { return model; }
    }

    public void Init(ShopAdItemModel model, bool isAvailable, bool isBought)
    {
        this.model = model;
        cardImage.sprite = model.itemSprite;
        amountText.text = model.GetItemDescription();
        
        SetAvailable(isAvailable);
        boughtImage.SetActive(isBought);
    }
    
    public void SetAvailable(bool isAvailable)
    {
        // The overlay is shown exactly when the item is not available.
        unavailableView.SetActive(!isAvailable);
    }
    
}
