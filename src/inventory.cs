/*
 * Player inventory over a fixed slot array. Items of type Food, Potion or Object stack in a slot
 * already holding the same id, and anything else takes the first slot whose isFull is false.
 * isInventoryFull and putItemIntoInventory check these two rules in the same order, so a pickup is
 * refused only when neither rule can place it.
 */
using UnityEngine;

public class inventory : MonoBehaviour
{
    public slotInventory[] slots;

    itemListMaster itemMaster;
    void Start()
    {
        itemMaster = FindObjectOfType<itemListMaster>();
    }

   public bool isInventoryFull(int item_id){
        foreach(slotInventory slot in slots){
            if(slot.item_id == item_id){
                // A stackable match counts as room even when every slot is full.
                if(slot.item_type == "Food" || slot.item_type == "Potion" || slot.item_type == "Object"){
                    return false;
                }
            }
        }

        foreach(slotInventory slot in slots){
            if(slot.isFull == false){
                return false;
            }
        }
        return true;
    }

    public void putItemIntoInventory(int id){
        // An id missing from itemList is ignored.
        foreach(itemStruct item in itemMaster.itemList){
            if(item.item_id == id){
                foreach(slotInventory slot in slots){
                    if(slot.item_type == "Food" || slot.item_type == "Potion" || slot.item_type == "Object"){
                        if(slot.item_id == id){
                            slot.changeAmountOfItem(1);
                            return;
                        }
                    }
                }

                foreach(slotInventory slot in slots){
                    if(slot.isFull ==false){
                        // Fills the free slot with the item's info, then adds one.
                        slot.applyInfo(item.item_id);
                        slot.changeAmountOfItem(1);
                        return;
                    }
                }

            }
        }
    }

}
