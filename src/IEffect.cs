/*
 * Contract for a reversible effect that holds a value and target id and gives short text.
 */
using UnityEngine;

public interface IEffect
{
    void Apply();
    void Unapply();
    void SetValue(double value);
    void SetTargetId(int id);
    bool IsApplicableFor(int targetId);
    string ToShortString(string valueFontSize);
}
