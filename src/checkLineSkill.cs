/*
 * A skill tree node. On start it shows its point cost, wires pointer enter and exit to the parent
 * SkillTreeController's detail board, and sends clicks to that controller. setLearnSkill marks the
 * node learned, turns its image white, plays a click sound, adds a skill button when skill_id is
 * not 0, and passes the stat bonuses to playerStat. A node can be learned when it has no
 * prerequisites or when at least one listed prerequisite is learned.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Photon.Pun;

public class checkLineSkill : MonoBehaviour
{
    public checkLineSkill[] neededSkills;
    [Header("Skill Giver")]
    public int skill_id;
    [Header("Stat Giver")]
    public float hp_give;
    public float melee_give;
    public float magic_give;
    public float range_give;
    public float speed_give;
    public float mana_give;
    public string detailText;

    EventTrigger trigger;

    SkillTreeController root;
    /// <summary>
    /// The same component, captured by the listener lambdas below.
    /// </summary>
    checkLineSkill self;
    Button button;

    public bool isLearn = false;
    public int pointNeed = 1;
    public bool canLearn = false;
    void Start()
    {
        transform.Find("hintKey").GetComponent<TextMeshProUGUI>().text = pointNeed.ToString();
        // The direct parent must carry a SkillTreeController, because every listener calls into
        // it.
        root = transform.parent.GetComponent<SkillTreeController>();
        print(root.name);
        self = GetComponent<checkLineSkill>();
        trigger = GetComponent<EventTrigger>();
        EventTrigger.Entry entry_hover = new EventTrigger.Entry();
		entry_hover.eventID = EventTriggerType.PointerEnter;
		entry_hover.callback.AddListener((BaseEventData data) => { root.showDetailBoard((PointerEventData)data,self); });
        EventTrigger.Entry entry_exit = new EventTrigger.Entry();
		entry_exit.eventID = EventTriggerType.PointerExit;
		entry_exit.callback.AddListener((BaseEventData data) => { root.hideDetailBoard((PointerEventData)data); });
        trigger.triggers.Add(entry_hover);
        trigger.triggers.Add(entry_exit);

        button = GetComponent<Button>();
        button.onClick.AddListener(() => { root.skillTreeButtonClick(self); });
    }

    public void setLearnSkill(){

        if(!checkCanLearn()){
            return;
        }
        isLearn = true;
        GetComponent<Image>().color = new Color(1,1,1);
        Transform player = transform.root;
        player.GetComponent<sound_effect>().play_button_click_sound();
        // A skill_id of 0 adds no skill button; the node then gives only stats.
        if(skill_id != 0){
            player.GetComponent<uiPlayer>().createSkillListButton(skill_id);
        }
        player.GetComponent<playerStat>().upStat(hp_give,melee_give,magic_give,range_give,speed_give,mana_give);
    }

    public bool checkCanLearn(){
        if(neededSkills.Length == 0){
            canLearn = true;
            return true;
        }else{
            // One learned prerequisite is enough: with neededSkills A and B, learning B alone
            // unlocks this node.
            foreach(checkLineSkill skill in neededSkills){
                if(skill.isLearn == true){
                    canLearn = true;
                    return true;
                }
            }
            // canLearn is not changed on this path, so once it is set to true it stays true.
            return false;
        }
    }
}
