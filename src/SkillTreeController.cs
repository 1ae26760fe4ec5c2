/*
 * Handles skill tree clicks and the hover detail board. A click learns a skill only when it is
 * unlearned, the player has enough points and checkCanLearn allows it. It then recolours the
 * connecting lines and spends the points.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class SkillTreeController : MonoBehaviour
{

    playerStat playerStatScript;

    public GameObject detailBoard;
    public TextMeshProUGUI detailText;
    
    void Start() {
        playerStatScript = transform.root.GetComponent<playerStat>();
    }

    public void skillTreeButtonClick(checkLineSkill self){
        if (self.isLearn)
            return;
        
        if(playerStatScript.point < self.pointNeed){
            return;
        }else if(!self.checkCanLearn()){
            return;
        }
        
        // The skill is marked learned before the line check, so lines touching it already see its
        // new state.
        self.setLearnSkill();
        checkAllLineRelation();
        playerStatScript.reducePoint(self.pointNeed);
    }

    public void checkAllLineRelation(){
        skillTreeLine[] lines = FindObjectsOfType<skillTreeLine>();
        foreach(skillTreeLine l in lines){
            l.checkBothAreLearn();
        }
    }

    public void showDetailBoard(PointerEventData data, checkLineSkill target){
        detailBoard.SetActive(true);
        Vector3 positionTarget = target.transform.position;
        // Places the board 217 units to the right of the hovered skill, at the same height and
        // depth.
        detailBoard.transform.position = new Vector3(positionTarget.x + 217, positionTarget.y, positionTarget.z);
        detailText.text = target.detailText;
    }

    public void hideDetailBoard(PointerEventData data){
        detailBoard.SetActive(false);
    }
}
