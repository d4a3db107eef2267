/*
 * Serializable save form of the wheel state: the cooldown end time converted to a string by
 * NumberFormatter, plus the spin count.
 */
using System;

[Serializable]
public class WheelSnapshot {
    public string reloadTime;
    public int numberOfClicks;

    public WheelSnapshot(DateTime? reloadTime, int numberOfClicks) {
        this.reloadTime = NumberFormatter.DateToString(reloadTime);
        this.numberOfClicks = numberOfClicks;
    }
}
