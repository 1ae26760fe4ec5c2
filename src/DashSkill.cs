/*
 * Raises the player's movement speed multiplier for a while when the skill key is pressed, if the
 * inherited mana and cooldown checks pass. Input is read only where this skill object's own
 * PhotonView is local. The speed change goes to the movement component on the player's root
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class DashSkill : skillSet
{
    PhotonView pv;
    PhotonView pvSelf;
    public float speedMultiSet;
    public float duration_of_dash;
    void Start()
    {
        pvSelf = GetComponent<PhotonView>();
        // pvSelf belongs to this skill object; pv is the player root's view, and its movement
        // component is the one changed.
        pv = transform.root.GetComponent<PhotonView>();
    }
    void Update()
    {
        if(!pvSelf.IsMine)return;
        if(Input.GetKeyDown(keycode) && checkPlayerManaIsEnough() == true && isCooldown == false){
            speedUpPlayer();
            makeThisSkillCooldown();
        }
    }

    private void speedUpPlayer(){
        StartCoroutine(MoveSpeedIncrease());
    }

    IEnumerator MoveSpeedIncrease()
    {
        movement playerMovement = pv.GetComponent<movement>();
        playerMovement.setMoveSpeedMulti(speedMultiSet);
        yield return new WaitForSeconds(duration_of_dash);
        // After duration_of_dash seconds the multiplier is set to the fixed value 4.
        playerMovement.setMoveSpeedMulti(4);
    }
}
