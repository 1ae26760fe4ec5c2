/*
 * Invisibility skill. When its key is pressed with enough mana and no cooldown, the owner sends
 * take_invisible(false) to every client and fades its own sprite to 10 percent alpha for
 * invisible_duration seconds. It then restores the sprite and sends take_invisible(true), buffered
 * for late joiners. The fade runs only on the owner's client, on a child named sprite under the
 * root player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
public class invisibleSkill : skillSet
{
   PhotonView pv;
   PhotonView pvSelf;
    public float invisible_duration;
    void Start()
    {
       pvSelf = GetComponent<PhotonView>(); 
       pv = transform.root.GetComponent<PhotonView>();
    }

    void Update()
    {
         if(!pvSelf.IsMine){
            return;
          }
        if(Input.GetKeyDown(keycode)&&checkPlayerManaIsEnough()==true && isCooldown == false){
            pv.RPC("take_invisible",RpcTarget.All,false);
            StartCoroutine(invisible_time());
            makeThisSkillCooldown();
        }

    }

    void makeYourselfHide(bool _bool){
        // Alpha is 0.1 when hidden and 1 otherwise; the colour is set to white either way.
        pv.transform.Find("sprite").GetComponent<SpriteRenderer>().color = _bool ?  new Color(1,1,1,0.1f) :  new Color(1,1,1,1);
    }
    IEnumerator invisible_time(){
        makeYourselfHide(true);
        yield return new WaitForSeconds(invisible_duration);
         makeYourselfHide(false);
         // pvSelf is the skill's own view, while the RPC goes out on the root player's view.
         if(pvSelf.IsMine){
            pv.RPC("take_invisible",RpcTarget.AllBuffered,true);
         }
    }

}
