using UnityEngine;

/// <summary>
/// Head equipment slot; forwards to the playerStat on the root object.
/// </summary>
public class headSlot : MonoBehaviour,wearingSlot
{
    playerStat playerStatScript;
    void Start()
    {
        playerStatScript = transform.root.GetComponent<playerStat>();
    }

    public void applyWearingSlot(int index){
       playerStatScript.WearingSlot(index);
    }

    public void cancelWearingSlot(int index){
        playerStatScript.UnwearingSlot(index);
    }
}
