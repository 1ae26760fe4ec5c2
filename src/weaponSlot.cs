using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Photon.Pun;

/// <summary>
/// Equipping or unequipping a weapon changes the stats and the player's basic attack together.
/// </summary>
public class weaponSlot : MonoBehaviour, wearingSlot
{
    PhotonView pv;
    
    slotInventory thisslot;
    playerStat playerStatScript;

    void Start() {
      pv = transform.root.GetComponent<PhotonView>();
      thisslot = GetComponent<slotInventory>();
      playerStatScript = transform.root.GetComponent<playerStat>();
    }
    
    public void applyWearingSlot(int index){
      playerStatScript.WearingSlot(index);

      attacking playerAttack = pv.GetComponent<attacking>();
      playerAttack.changeBasicAttack(index);
    }

    public void cancelWearingSlot(int index){
      playerStatScript.UnwearingSlot(index);

      // Unequipping resets the basic attack to index 0.
      pv.GetComponent<attacking>().changeBasicAttack(0);
    }


}
