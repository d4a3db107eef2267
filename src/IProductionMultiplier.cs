/*
 * Contract for anything that supplies a production multiplier as a double.
 */
using UnityEngine;

public interface IProductionMultiplier {
    double GetMultiplier();
}
