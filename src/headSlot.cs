/*
 * Head equipment slot that passes wear and remove calls to the playerStat on the root object,
 * which it looks up once in Start.
 */
using UnityEngine;

public class headSlot : MonoBehaviour,wearingSlot
{
    playerStat playerStatScript;
    void Start()
    {
        playerStatScript = transform.root.GetComponent<playerStat>();
    }

    public void applyWearingSlot(int item_id){
       playerStatScript.WearingSlot(item_id);
    }

    public void cancelWearingSlot(int item_id){
        playerStatScript.UnwearingSlot(item_id);
    }
}
