/*
 * Base for currency displays. Subclasses supply the vault, and each frame the value is shown with
 * no decimals. When hideAtZero is set, the container is hidden for values of zero or below.
 */
using TMPro;
using UnityEngine;

public abstract class CurrencyCounter : MonoBehaviour
{
    public TextMeshProUGUI currencyText;
    public GameObject container;
    public bool hideAtZero = true;

    private BasicVault vault;

    protected abstract BasicVault GetVault();

    protected virtual void Start()
    {
        vault = GetVault();

        if (!hideAtZero)
        {
            container.SetActive(true);
        }
    }

    private void Update()
    {
        if (vault != null)
        {
            var value = vault.Value;
            container.SetActive(!hideAtZero || value > 0);
            currencyText.SetText(value.ToString("f0"));
        }
    }
}
