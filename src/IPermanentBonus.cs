/*
 * Contract for a permanent bonus that applies, describes itself and checks affordability.
 */
using UnityEngine;

public interface IPermanentBonus
{
    void Apply();
    string GetDescription();
    bool CanAfford();
}
