/*
 * Displays one skill entry in a list. setInfo looks the skill up by id in the scene's
 * skillListMaster, and applyInfo draws its icon and name and wires the button to report this entry
 * to the player's uiPlayer. setEquip toggles the equipped marker and the flag together.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;           //To access the TMP namespace in order to use TMP features.

public class skillListButton : MonoBehaviour
{
    //which button z x c v
    public string whichZXCV;

    //isEquipSquare
    GameObject isEquipedSquare;

    //button
    Button button;

    //uiPlayerScript
    uiPlayer uiPlayerScript;


    [Header("Info")]
    public Sprite icon;
    public string skillName;
    public string skillDetail;
    public int skill_id;

    public bool isEquip = false;

    public bool isSelected = false;


    // Start is called before the first frame update
    void Start()
    {
        applyInfo();
        
    }

    public void setEquip(bool _bool){
        // applyInfo must have run first, because that is where the isEquiped child used here is
        // found.
        isEquipedSquare.SetActive(_bool);
        isEquip = _bool;
    }

    public void setInfo(int _skill_id){
        


        skillListMaster skillListMasterScript = FindObjectOfType<skillListMaster>();
        // An id with no match leaves the previous info in place, and applyInfo still redraws it.
        foreach(skillinfoStruct _skill in skillListMasterScript.skillList){
            if(_skill.skill_id == _skill_id){
                icon = _skill.icon;
                skillName = _skill.skillName;
                skillDetail = _skill.skillDetail;
                skill_id = _skill_id;
            }
        }

        applyInfo();

    }

    void applyInfo(){
        isEquipedSquare = transform.Find("isEquiped").gameObject;
        // The uiPlayer is taken from the hierarchy's root object, so this button must sit under
        // the player.
        uiPlayerScript = transform.root.GetComponent<uiPlayer>();
        button = GetComponent<Button>();
        //call function to select skill, once however often this runs
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(()=>uiPlayerScript.onClickEachSkillListButton(GetComponent<skillListButton>()));


        transform.Find("icon").GetComponent<Image>().sprite = icon;
        transform.Find("skillName").GetComponent<TextMeshProUGUI>().text = skillName;

    }


    
}
