/// <summary>
/// Integer vault for premium currency, taking all its behaviour from BasicVault.
/// </summary>
public class PremiumCurrencyVault : BasicVault
{
}
