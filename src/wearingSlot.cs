using UnityEngine;

/// <summary>
/// Contract for a slot that equips and unequips items by index.
/// </summary>
public interface wearingSlot
{
    void applyWearingSlot(int index);

    /// <summary>
    /// Reverses applyWearingSlot for the same index.
    /// </summary>
    void cancelWearingSlot(int index);
}
