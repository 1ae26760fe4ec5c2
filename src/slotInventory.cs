/*
 * Holds one inventory cell: the item's id, type, price and stack count, plus the icon, name, count
 * and price text that show them. An item_id of 0 marks the cell as empty, and
 * openInventoryDetailBoard ignores such cells. Each fill or clear ends with applyToButton, so a
 * click opens the detail board for this slot.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class slotInventory : MonoBehaviour
{  

  [Header("Info")]
  public Image icon;
  public TextMeshProUGUI item_name; // set textmeshpro ข้อความ
  public string item_type;
  public int item_id;
  itemListMaster itemMaster;
  [Header("Main Setting")]
  public bool isFull = false;
  public Sprite emptySloticon;
  public string defaultText = ""; // text at itemname default

  public TextMeshProUGUI amount_text;
  public int amount = 0;

  public int item_price;
  public TextMeshProUGUI priceText;

  /// <summary>
  /// Copies the itemList entry with this id. If none matches, the slot keeps its old contents, but
  /// the click handler is still rebound.
  /// </summary>
  public void applyInfo(int _item_id){
    itemMaster = FindObjectOfType<itemListMaster>();
    foreach(itemStruct i in itemMaster.itemList){
      if(i.item_id == _item_id){ 
        icon.sprite = i.item_icon;
        item_name.text = i.item_name;
        item_type = i.item_type.ToString();
        item_price = i.price;
        item_id = _item_id;
        isFull = true;
      }
    }
    applyToButton();
  }

  /// <summary>
  /// Copies another slot's item and count but sets the price to 0. Calling changeAmountOfItem(0)
  /// only refreshes the count text.
  /// </summary>
  public void applyInfoToNewSlot(slotInventory target){
    icon.sprite = target.icon.sprite;
    item_name.text = target.item_name.text;
    item_type = target.item_type;
    amount = target.amount;
    item_price = 0;
    changeAmountOfItem(0);
    item_id = target.item_id;
    isFull = true;
    applyToButton();
  }

  public void clearSlot(){
    icon.sprite = emptySloticon;
    item_name.text = defaultText;
    item_id = 0;
    item_type = "";
    hidePriceText();
    amount = 0;
    amount_text.enabled = false;

    uiPlayer uiP = transform.root.GetComponent<uiPlayer>();
    uiP.closeInventoryDetailBoard();

    isFull = false;
    applyToButton();
  }

  /// <summary>
  /// Removing listeners first stops repeated calls from stacking several handlers on one click.
  /// </summary>
  public void applyToButton(){
    Button button = GetComponent<Button>();
    uiPlayer uiPlayerScript = transform.root.GetComponent<uiPlayer>();

    button.onClick.RemoveAllListeners();
    button.onClick.AddListener(()=>uiPlayerScript.openInventoryDetailBoard(this));
  }

  /// <summary>
  /// Adds a delta. Above 1 the count shows (2 gives "x2"), exactly 1 hides it, and 0 or below
  /// empties the slot.
  /// </summary>
  public void changeAmountOfItem(int _amount){
    amount += _amount;
    amount_text.text = "x" + amount.ToString();
    if(amount > 1){
      amount_text.enabled = true;
    }else if(amount <= 0){
      clearSlot();
    }else{
      amount_text.enabled = false;
    }
  }

  /// <summary>
  /// Uses the same display rules as changeAmountOfItem but sets the count outright.
  /// </summary>
  public void setAmountOfItem(int _amount){
    amount = _amount;
    amount_text.text = "x" + amount.ToString();
    if(amount > 1){
      amount_text.enabled = true;
    }else if(amount <= 0){
      clearSlot();
    }else{
      amount_text.enabled = false;
    }
  }
  
  public void updatePriceText(){
    priceText.text = item_price.ToString() + "c";
  }

  public void hidePriceText(){
    if(priceText == null)
      return;
    priceText.text = "";
  }

  public void hideIcon(){
    icon.sprite = emptySloticon;
  }

}
