using UnityEngine;

/// <summary>
/// Contract for a slot that equips and unequips items by id.
/// </summary>
public interface wearingSlot
{
    void applyWearingSlot(int item_id);

    /// <summary>
    /// Reverses applyWearingSlot for the same item id.
    /// </summary>
    void cancelWearingSlot(int item_id);
}
