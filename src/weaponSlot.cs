/*
 * An equipment slot for weapons. Equipping passes the item id to the player's stats and switches
 * the basic attack to that item. Unequipping removes the item from the stats and resets the
 * attack.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Photon.Pun;

public class weaponSlot : MonoBehaviour, wearingSlot
{
    PhotonView pv;
    
    slotInventory thisslot;
    playerStat playerStatScript;

    /// <summary>
    /// All references come from the root object, so this slot must sit inside the player's
    /// hierarchy.
    /// </summary>
    void Start() {
      pv = transform.root.GetComponent<PhotonView>();
      thisslot = GetComponent<slotInventory>();
      playerStatScript = transform.root.GetComponent<playerStat>();
    }
    
    public void applyWearingSlot(int item_id){
      playerStatScript.WearingSlot(item_id);

      attacking playerAttack = pv.GetComponent<attacking>();
      playerAttack.changeBasicAttack(item_id);
    }

    public void cancelWearingSlot(int item_id){
      playerStatScript.UnwearingSlot(item_id);

      // Unequipping resets the basic attack to item 0.
      pv.GetComponent<attacking>().changeBasicAttack(0);
    }


}
