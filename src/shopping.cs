/*
 * Runs the player's shop window in two modes: Shop lists the seller's stock and Inventory lists
 * the player's own items, both drawn into the same slots list. Clicking a slot opens a detail
 * board whose single button is rewired each time to buy or sell that item id. Prices, names and
 * icons come from the scene's itemListMaster, money goes through playerStat and items go through
 * inventory. Opening the shop locks movement until CloseShoppingBoard unlocks it.
 */
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using UnityEngine.UI;
using TMPro;

public class shopping : MonoBehaviour
{
    public seller targetSeller = null;
    public shoppingStruct[]shoppingItemList;

    public shop_state Shop_state = shop_state.Shop;

    public enum shop_state{
        Shop,
        Inventory
    }

    public Button shopping_button;
    public Button inventory_button;

    public List<slotInventory> slots = new List<slotInventory>();

    [Header("Detail Board")]
    public GameObject detailBoard;
    public Image detail_icon;
    public TextMeshProUGUI detail_name;
    public TextMeshProUGUI detail_des;
    public Button detail_button;
    public TextMeshProUGUI detail_price;


    // Start is called before the first frame update
    void Start()
    {
       
        applyShoppingItem();
        
    }

    public void sendShoppingItemList(shoppingStruct[]shoppingList){
        
        // Keeps the seller's array rather than a copy, so stock changes made by buyItem show up in
        // the seller's list too.
        shoppingItemList = shoppingList;


        GetComponent<uiPlayer>().OpenShoppingBoard();

        applyShoppingItem();

        detailBoard.SetActive(false);

        applySlotButtonForDetailBoard();

        GetComponent<movement>().setCanMove(false);
    }

    public void applyShoppingItem(){
        Shop_state = shop_state.Shop;
        detailBoard.SetActive(false);
        
        // The active tab gets the brighter colour and the other tab the darker one.
        shopping_button.GetComponent<Image>().color = new Color(185f/255f,94f/255f,59f/255f);
        inventory_button.GetComponent<Image>().color = new Color(0.509434f,0.2663101f,0.1706123f);
        clearAllSlots();

        // An empty stock leaves every slot cleared.
        if(shoppingItemList.Length == 0)return;

        int i = 0;
        // Slots are filled in order from the stock array, stopping after its last entry so extra
        // slots stay cleared; with 3 items and 8 slots, slots 3 to 7 remain empty.
        foreach(slotInventory slot in slots){
            
            slot.applyInfo(shoppingItemList[i].item_id);
            slot.changeAmountOfItem(shoppingItemList[i].amount);

            // Item id 0 marks an empty entry, which shows no price.
            if(slot.item_id == 0){
                slot.hidePriceText();
            }else{
                slot.updatePriceText();
            }


            i++;
            if(i > shoppingItemList.Length-1){
                break;
            }
        }

        applySlotButtonForDetailBoard();
    }

    public void applyInventoryBoard_Shopping(){
        Shop_state = shop_state.Inventory;
        detailBoard.SetActive(false);

        
        inventory_button.GetComponent<Image>().color = new Color(185f/255f,94f/255f,59f/255f); 
        shopping_button.GetComponent<Image>().color = new Color(0.509434f,0.2663101f,0.1706123f);
        clearAllSlots();

        
        updatePlayerInventory();

        applySlotButtonForDetailBoard();

    }

    public void clearAllSlots(){

        foreach(slotInventory slot in slots){
            slot.clearSlot();
        }
    }

    public void updatePlayerInventory(){
        slotInventory[] playerInventory = GetComponent<inventory>().slots;

        int i = 0;
        // Display slot i is paired with inventory slot i, so the inventory needs at least as many
        // slots as this list.
        foreach(slotInventory slot in slots){
            if(playerInventory[i].item_id == 0){
                slot.clearSlot();
            }else{
                slot.applyInfo(playerInventory[i].item_id);
                slot.setAmountOfItem(playerInventory[i].amount);
                slot.updatePriceText();
            }
            i++;
        }

        applySlotButtonForDetailBoard();
    }

    public void CloseShoppingBoard(){
        
        GetComponent<uiPlayer>().CloseShoppingBoard();
        GetComponent<movement>().setCanMove(true);
    }

    public void applySlotButtonForDetailBoard(){
        
        foreach(slotInventory slot in slots){
            // The lambda reads slot.item_id when clicked, so the board opens for whatever item the
            // slot holds at that moment.
            slot.GetComponent<Button>().onClick.AddListener(()=>showDetailBoard(slot.item_id));
        }
    }

    

    public void showDetailBoard(int item_id){
        
        // Id 0 is an empty slot, so clicking it shows nothing.
        if(item_id == 0)return;

        detailBoard.SetActive(true);
        itemListMaster itemlistScript = FindObjectOfType<itemListMaster>();
        foreach(itemStruct _item in itemlistScript.itemList){
            if(_item.item_id == item_id){
                detail_icon.sprite = _item.item_icon;
                detail_name.text = _item.item_name;
                detail_des.text = _item.item_detail;
                detail_price.text = _item.price.ToString() + "c";
            }
        }   

        //remove all button
        detail_button.onClick.RemoveAllListeners();

        //detail button settings
        if(Shop_state == shop_state.Shop){
            // After the listeners are cleared above, exactly one listener remains, so a click runs
            // one buy or one sell for the item on display.
            detail_button.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Buy";
            detail_button.onClick.AddListener(()=>buttonBuy(item_id));
        }else{
            detail_button.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Sell";
            detail_button.onClick.AddListener(()=>buttonSell(item_id));
        }

    }

    public void buttonBuy(int item_id){
        //check if item is free space or not?
        itemListMaster itemlistScript = FindObjectOfType<itemListMaster>();
        // Returns before any money is taken if the inventory has no room for this item.
        if(GetComponent<inventory>().isInventoryFull(item_id)){
            return;
        }

        print("this is buy, and there are empty inventory slot");
        

        foreach(itemStruct _item in itemlistScript.itemList){
            if(_item.item_id == item_id){
            //check if player has enough money or not
                if(GetComponent<playerStat>().currentMoney < _item.price){
                    //player can't buy if reachs this point
                    break;
                }

                // Money is taken before the item is added, and buyItem then lowers the stock by
                // one.
                GetComponent<playerStat>().changeMoney(-_item.price);

                GetComponent<inventory>().putItemIntoInventory(item_id);
                
                buyItem(item_id);
            }
        }
    }

    public void buyItem(int item_id){
        for(int i = 0; i < shoppingItemList.Length; i++){
            if(shoppingItemList[i].item_id == item_id){
                shoppingItemList[i].amount -= 1;
                // The shop view is redrawn after every purchase. When the last unit sells, the
                // detail board stays hidden, since applyShoppingItem has just closed it.
                applyShoppingItem();

                if(shoppingItemList[i].amount == 0)return;

                showDetailBoard(item_id);
                break;
            }
        }
    }

    public void buttonSell(int item_id){

        
        foreach(slotInventory slot in GetComponent<inventory>().slots){
            if(slot.item_id == item_id){
                // The board is decided before the amount drops: with 1 left, the sale empties the
                // slot, so the board closes instead of showing the item again.
                if(slot.amount-1 > 0){
                    showDetailBoard(item_id);
                }else{
                    detailBoard.SetActive(false);
                }
                slot.changeAmountOfItem(-1);

                itemListMaster itemListMasterScript = FindObjectOfType<itemListMaster>();
                foreach(itemStruct _item in itemListMasterScript.itemList){
                    if(_item.item_id == item_id){
                        // A sale pays the full listed price, the same amount that buying costs.
                        GetComponent<playerStat>().changeMoney(_item.price);
                    }
                }

                // Redraws the inventory view from the player's updated slots.
                updatePlayerInventory();

                break;
            }
        }
    }

}
