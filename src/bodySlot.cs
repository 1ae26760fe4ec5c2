/*
 * Equipment slot that passes wear and unwear requests for an item id to the playerStat on the
 * player's root object.
 */
using UnityEngine;

public class bodySlot : MonoBehaviour,wearingSlot
{
    playerStat playerStatScript;
    void Start(){
        playerStatScript = transform.root.GetComponent<playerStat>();
    }
    public void applyWearingSlot(int item_id)
    {
        playerStatScript.WearingSlot(item_id);
    }
    public void cancelWearingSlot(int item_id)
    {
        playerStatScript.UnwearingSlot(item_id);
    }
}
