/*
 * Base for skills. checkPlayerManaIsEnough reports whether the root player's mana covers mana_use.
 * makeThisSkillCooldown marks the cooldown, hands cooldownTime to the player's uiPlayer and spends
 * the mana.
 */
using UnityEngine;

public abstract class skillSet : MonoBehaviour
{
    [Header("Not nessesary")]
    public string keycode = "something";

    public bool isCooldown = false;

    public void setKeycode(string _keycode){
        keycode = _keycode;
    }


    [Header("Require Info")]
    public int skill_id;
    public float cooldownTime;
    public float mana_use;

    uiPlayer uiPlayerScript;

    public void makeThisSkillCooldown(){
        isCooldown = true;

        // uiPlayer and playerStat are both found on the hierarchy root, so a skill must sit under
        // the player object.
        uiPlayerScript = transform.root.GetComponent<uiPlayer>();
        uiPlayerScript.setSkillSetCooldown(cooldownTime,GetComponent<skillSet>());

        playerStat player = transform.root.GetComponent<playerStat>();

        player.decreaseCurrentMana(mana_use);
    }

    public bool checkPlayerManaIsEnough(){
        playerStat player = transform.root.GetComponent<playerStat>();
        float currentMana = player.currentMana;
        // Having exactly mana_use counts as enough.
        if(currentMana < mana_use){
            return false;
        }
        return true;
    }
}
