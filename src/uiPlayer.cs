/*
 * Drives the player's HUD. It opens and closes boards, slides the extra panel, runs the skill list
 * and its z/x/c/v bindings and the cooldown bar, and shows the inventory detail board with its use
 * button. Open methods call ManageActiveAnyUI(false) to hide the menu and chat and lower the skill
 * bar; Close methods reverse this. Equipping a skill network-instantiates its prefab under
 * AttackingContent, binds the key and shows the icon in the matching skillset_button_list entry;
 * unequipping destroys that instance. Skill and item data come from skillListMaster and
 * itemListMaster, looked up at call time.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Photon.Pun;

public class uiPlayer : MonoBehaviour
{
    /// <summary>
    /// Tracks which way the extra panel was last sent, so slideAdditionBoard alternates the down
    /// and up triggers.
    /// </summary>
    private bool isAdditionBoardDown = false;
    /// <summary>
    /// The arrow's current angle, eased each frame toward newValueRotateArrow by
    /// rotateArrowByScript.
    /// </summary>
    private float valueofRotateArrow = 0;


    public GameObject skillTreeSystem;
    public GameObject skillSetSystem;
    public GameObject MenuButton;
    public GameObject ChatSystem;
    public GameObject arrowDownAdditionBoard;

    public Animator anim_additionBoard;

    public GameObject inventoryBoard;

    public GameObject skilListBoard;

    [Header("Skill List System")]
    public GameObject skillListDetailBoard;
    public Image skillListDetailIcon;
    public TextMeshProUGUI skillListDetailTitle;
    public TextMeshProUGUI skillListDetailContent;
    public GameObject content_skillListContent;
    public GameObject skillListButton_Prefab;
    public GameObject AttackingContent;

    [Header("Inventory")]
    public GameObject inventoryItemDetail;
    public Image inventoryItemDetail_icon;
    public TextMeshProUGUI inventoryItemDetail_name;
    public TextMeshProUGUI inventoryItemDetail_type;
    public TextMeshProUGUI inventoryItemDetail_detail;
    public Button inventoryItemDetail_button;

    /// <summary>
    /// Indexed 0 to 3 for keys z, x, c and v by the key-to-slot switches below, so it needs at
    /// least four entries.
    /// </summary>
    [Header("4 Skills Set Below")]
    public skillSetButton[] skillset_button_list;

    
    /// <summary>
    /// Target angle for the arrow: 180 while the panel is down, 0 while it is up.
    /// </summary>
    float newValueRotateArrow;

    [Header("Shopping")]
    public GameObject shoppingBoard;

    [Header("Hint text player")]
    public TextMeshProUGUI hintTextPlayer;

    [Header("Gacha System")]
    public GameObject gachaBoard;


    void Update()
    {
        rotateArrowByScript();
    }

    public void OpenSkillTreeSystem(){
        ManageActiveAnyUI(false);
        skillTreeSystem.SetActive(true);
    }

    public void OpenInventorySystem(){
        ManageActiveAnyUI(false);
        inventoryBoard.SetActive(true);
    }

    /// <summary>
    /// Unlike the other Open methods, this one raises the skill bar back to the top position after
    /// ManageActiveAnyUI has lowered it.
    /// </summary>
    public void OpenSkillListBoard(){
        ManageActiveAnyUI(false);
        skilListBoard.SetActive(true);

        // set movement to top
        skillSetSystem.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 63); 
    }
    public void OpenShoppingBoard(){
        ManageActiveAnyUI(false);
        shoppingBoard.SetActive(true);
    }

    public void OpenGachaBoard(){
        ManageActiveAnyUI(false);
        gachaBoard.SetActive(true);
    }

    public void CloseSkillTreeSystem(){
        ManageActiveAnyUI(true);
        skillTreeSystem.SetActive(false);
    }

    public void CloseInventorySystem(){
        ManageActiveAnyUI(true);
        inventoryBoard.SetActive(false);
    }
    public void CloseSkillListBoard(){
        ManageActiveAnyUI(true);
        skilListBoard.SetActive(false);
    }
    public void CloseShoppingBoard(){
        ManageActiveAnyUI(true);
        shoppingBoard.SetActive(false);
    }

    public void CloseGachaBoard(){
        ManageActiveAnyUI(true);
        gachaBoard.SetActive(false);
    }

    /// <summary>
    /// Plays the click sound and shows or hides the menu button and chat. It also moves the first
    /// child of skillSetSystem to y 63 when shown, or y -100 when hidden.
    /// </summary>
    public void ManageActiveAnyUI(bool _bool){
        GetComponent<sound_effect>().play_click_burp_sound();
        MenuButton.SetActive(_bool);
        ChatSystem.SetActive(_bool);
        if(_bool){
            // set movement to top
            skillSetSystem.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 63);   
        }else{
            // set movement to bottom
            skillSetSystem.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -100);   
        }
    }

    public void ManageSkillBoard(bool _bool){
        skillSetSystem.SetActive(_bool);
    }

    /// <summary>
    /// Toggles the extra panel: each call fires the opposite animator trigger and flips the arrow's
    /// target angle.
    /// </summary>
    public void slideAdditionBoard(){
        if(!isAdditionBoardDown){
            anim_additionBoard.SetTrigger("down");
            newValueRotateArrow = 180;
            isAdditionBoardDown = true;
        }else if(isAdditionBoardDown){
            anim_additionBoard.SetTrigger("up");
            newValueRotateArrow = 0;
            isAdditionBoardDown = false;
        }
    }

    void rotateArrowByScript(){
        // A Lerp by 7 × deltaTime closes a fixed share of the gap each frame. At 60 fps, t is
        // about 0.117, so going from 0 toward 180 the arrow turns about 21 degrees on the first
        // frame and slows as it nears the target.
        valueofRotateArrow = Mathf.Lerp(valueofRotateArrow, newValueRotateArrow, 7 * Time.deltaTime);
        arrowDownAdditionBoard.transform.eulerAngles = new Vector3(0, 0, valueofRotateArrow);
    }

    /// <summary>
    /// The button is created before the lookup, so an id missing from skillList still leaves a
    /// button with no info set.
    /// </summary>
    public void createSkillListButton(int _skill_id){
        GameObject newButton = Instantiate(skillListButton_Prefab, content_skillListContent.transform);
        skillListMaster skill_m = FindObjectOfType<skillListMaster>();
        foreach(skillinfoStruct s in skill_m.skillList){
            if(s.skill_id == _skill_id){
                newButton.GetComponent<skillListButton>().setInfo(s.skill_id);
            }
        }
    }

    /// <summary>
    /// Scans the buttons already under content_skillListContent; every child is expected to carry a
    /// skillListButton.
    /// </summary>
    public bool checkDuplicateSkill(int _skill_id){
        foreach(Transform tr in content_skillListContent.transform){
            if(tr.GetComponent<skillListButton>().skill_id == _skill_id){
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Keeps a single selection: every skillListButton in the scene is cleared, then the target is
    /// marked and its icon, name and detail fill the detail board.
    /// </summary>
    public void onClickEachSkillListButton(skillListButton target){

        skillListButton[] allSkillButton = FindObjectsOfType<skillListButton>();
        foreach(skillListButton skill in allSkillButton){
            skill.isSelected = false;
        }

        target.isSelected = true;

        skillListDetailBoard.SetActive(true);

        skillListDetailIcon.sprite = target.icon;
        skillListDetailTitle.text = target.skillName;
        skillListDetailContent.text = target.skillDetail;

    }

    /// <summary>
    /// Binds the selected skill to a key. For each selected button, the skillList entry with the
    /// same name is found, and whichever button already owns this key is unequipped first, which
    /// destroys its skill object. If the button is still equipped after that step, its instance is
    /// kept: when the key differs, the old slot icon is cleared and the instance is rebound, and
    /// then the method returns. Otherwise the prefab is network-instantiated, given the key, and
    /// the button is marked as equipped with that key.
    /// </summary>
    public void equibSkillListZXCV(string _keycode){
        skillListMaster skill_m = FindObjectOfType<skillListMaster>();
        // With no buttons in the list there is nothing to select, so nothing happens.
        if(content_skillListContent.transform.childCount > 0)
        {
            skillListButton[] skillListOnBoard = FindObjectsOfType<skillListButton>();
            foreach(skillListButton s in skillListOnBoard){
                if(s.isSelected){
                    foreach(skillinfoStruct sk in skill_m.skillList){
                        if(s.skillName == sk.skillName){
                            ReplaceSkillThatHasSameKeycode(_keycode);
                            if(s.isEquip){
                                if(s.whichZXCV != _keycode){
                                    clearSlotSkillSet(s.whichZXCV);
                                    s.whichZXCV = _keycode;
                                    applySlotSkillSetToButtonShow(_keycode, s.icon);
                                    applyZXCVtoSkillSet(sk.skillPrefabs.name, _keycode);
                                }
                                return;
                            }
                            GameObject newSkillSet = PhotonNetwork.Instantiate(sk.skillPrefabs.name, transform.position, Quaternion.identity);

                            // Parenting under AttackingContent lets applyZXCVtoSkillSet and
                            // cancelEquipSkillList find this instance later by name.
                            newSkillSet.transform.parent = AttackingContent.transform;
                            newSkillSet.GetComponent<skillSet>().setKeycode(_keycode);
                            s.setEquip(true);
                            s.whichZXCV = _keycode;

                            applySlotSkillSetToButtonShow(_keycode, sk.icon);

                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps z, x, c and v to slots 0 to 3; any other key leaves the index at 0, the first slot.
    /// </summary>
    void applySlotSkillSetToButtonShow(string _keycode, Sprite _icon){
        int whichSkillSlot = 0;
        switch(_keycode){
            case "z": 
                whichSkillSlot = 0;
                break;
            case "x":
                whichSkillSlot = 1;
                break;
            case "c":
                whichSkillSlot = 2;
                break;
            case "v":
                whichSkillSlot = 3;
                break;
        }

        skillset_button_list[whichSkillSlot].applyImageSkill(_icon);
    }

    /// <summary>
    /// Uses the same key-to-slot mapping as applySlotSkillSetToButtonShow, but hides that slot's
    /// icon.
    /// </summary>
    void clearSlotSkillSet(string _keycode){
        int whichSkillSlot = 0;
        switch(_keycode){
            case "z": 
                whichSkillSlot = 0;
                break;
            case "x":
                whichSkillSlot = 1;
                break;
            case "c":
                whichSkillSlot = 2;
                break;
            case "v":
                whichSkillSlot = 3;
                break;
        }
        skillset_button_list[whichSkillSlot].clearImageSkill();
    }

    void applyZXCVtoSkillSet(string _skillName, string _keycode){
        // Looks the instance up by its prefab name plus the "(Clone)" suffix that Unity adds to
        // instantiated copies.
        Transform tr = AttackingContent.transform.Find(_skillName + "(Clone)");
        skillSet skillSetscript = tr.GetComponent<skillSet>();
        skillSetscript.setKeycode(_keycode);
    }

    /// <summary>
    /// Unequips a button: it clears the equipped flag and key, then network-destroys the clone
    /// under AttackingContent that matches the button's skill id.
    /// </summary>
    void cancelEquipSkillList(skillListButton target){
        skillListMaster skill_m = FindObjectOfType<skillListMaster>();

        target.setEquip(false);
        target.whichZXCV = "";

        foreach(skillinfoStruct sk in skill_m.skillList){
            if(target.skill_id == sk.skill_id){
                Transform tr = AttackingContent.transform.Find(sk.skillPrefabs.name + "(Clone)");
                GameObject skillSetToCancel = tr.gameObject;

                PhotonNetwork.Destroy(skillSetToCancel);
            }
        }
    }

    /// <summary>
    /// Routes a skill's cooldown to the bar slot for its key, using the same z-to-v mapping with
    /// slot 0 for any other key. That slot's coroutine later clears isCooldown.
    /// </summary>
    public void setSkillSetCooldown(float time, skillSet _thatSkill){
        int skill_index = 0;

        switch(_thatSkill.keycode){
            case "z":
                skill_index = 0;
            break;
            
            case "x":
                skill_index = 1;
            break;

            case "c":
                skill_index = 2;
            break;

            case "v":
                skill_index = 3;
            break;
        }

        skillset_button_list[skill_index].makeCooldown(time, _thatSkill);
    }

    /// <summary>
    /// Returns the first button whose stored key matches, or null when no button holds that key.
    /// </summary>
    skillListButton findSkillButtonThatDuplicated(string _keycode){
        skillListButton[] skillListOnBoard = FindObjectsOfType<skillListButton>();
            foreach(skillListButton s in skillListOnBoard){
                if(s.whichZXCV == _keycode){
                    return s;
                }
            }
        return null;
    }

    void ReplaceSkillThatHasSameKeycode(string _keycode){
        // Find duplicate zxcv button skill
        skillListButton t = findSkillButtonThatDuplicated(_keycode);
        // Freeing the key before binding keeps one skill per key.
        if(t!=null)
            cancelEquipSkillList(t);
    }

    /// <summary>
    /// Listeners are cleared before the empty-slot check, so opening an empty slot leaves the use
    /// button with no action.
    /// </summary>
    public void openInventoryDetailBoard(slotInventory targetSlot){
        inventoryItemDetail_button.onClick.RemoveAllListeners();
        int itemIdThatWillFind = targetSlot.item_id;

        if(itemIdThatWillFind == 0)  // null slot
            return;

        inventoryItemDetail.SetActive(true);

        itemListMaster itemM = FindObjectOfType<itemListMaster>();
        foreach(itemStruct i in itemM.itemList){
            if(i.item_id == itemIdThatWillFind){
                inventoryItemDetail_icon.sprite = i.item_icon;
                inventoryItemDetail_name.text = i.item_name;
                inventoryItemDetail_detail.text = i.item_detail;
                inventoryItemDetail_type.text = "Type : " + i.item_type.ToString();

                inventoryItemDetail_button.gameObject.SetActive(true);
                // Only Food and Potion get a labelled use button. Other types hide it and break
                // out before a listener is added.
                if(i.item_type == itemStruct.Item_type.Food){
                    inventoryItemDetail_button.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Eat";
                }else if(i.item_type == itemStruct.Item_type.Potion){
                    inventoryItemDetail_button.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Use";
                }else{
                    inventoryItemDetail_button.gameObject.SetActive(false);
                    break;
                }

                // The lambda captures targetSlot, so the button acts on the slot that was opened.
                inventoryItemDetail_button.onClick.AddListener(()=> ButtonForUseInventoryAttribute(targetSlot));

            }
        }

    }

    public void closeInventoryDetailBoard(){
        inventoryItemDetail.SetActive(false);
    }

    /// <summary>
    /// Consumes one of the slot's items: it restores the item's hp and mana, decrements the stack
    /// (clearing the slot at zero) and plays the eat or heal sound.
    /// </summary>
    public void ButtonForUseInventoryAttribute(slotInventory targetSlot){
        int thatItemID = targetSlot.item_id;
        itemListMaster itemM = FindObjectOfType<itemListMaster>();

        playerStat playerStatScript = GetComponent<playerStat>();

        // At full health it returns before any item is used, whatever the item restores.
        if(playerStatScript.currenthp == playerStatScript.apply_maxhp){
            return;
        }

        foreach(itemStruct i in itemM.itemList){
            if(i.item_id == thatItemID){
                playerStatScript.increaseCurrentHp(i.hp_increase);
                playerStatScript.increaseCurrentMana(i.mana_increase);
                targetSlot.changeAmountOfItem(-1); // consume

                if(i.item_type.Equals(itemStruct.Item_type.Food)){
                    GetComponent<sound_effect>().play_eat_sound();
                }else if(i.item_type.Equals(itemStruct.Item_type.Potion)){
                    GetComponent<sound_effect>().play_heal_sound();
                }

            }
        }
    }

    /// <summary>
    /// Wraps the hint in angle brackets: "Open" is shown as "&lt; Open &gt;".
    /// </summary>
    public void setHintText(string _context){
        hintTextPlayer.text = "< " + _context + " >";
    }

    public void hideHintText(){
        hintTextPlayer.text = "";
    }

}
