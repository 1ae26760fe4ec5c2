/*
 * Damage area for a skill effect that hits enemies by tag and hurts other players over the
 * network, skipping the player whose nickname matches user. setUser_n_Damage, called as an RPC,
 * sets who owns the hit and how much it deals. With canDOT set, Update and a coroutine cycle the
 * box collider every 0.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class forceDamage : MonoBehaviour
{
    public float damage;
    /// <summary>
    /// Nickname of the caster; players with this nickname take no damage.
    /// </summary>
    public string user;
    public bool canDOT = false;
    bool canWait = true;
    
    void Start()
    {
        
    }

    void Update()
    {
        if(canWait==true&&canDOT == true){
            // The collider is disabled here, and the coroutine started next re-enables it at once
            // and re-arms this branch after 0.2 seconds.
            GetComponent<BoxCollider2D>().enabled = false;
            StartCoroutine(waitForLoopCollider());
            canWait = false;
        }
    }

    void OnTriggerEnter2D(Collider2D col){
        
        if(col.tag=="enemy"){
            // Both health scripts are checked, so a hit reaches whichever one the enemy carries.
            if(col.GetComponent<enemyHealth>()){
                col.GetComponent<enemyHealth>().takeDamage(damage);
            }
            if(col.GetComponent<Enemy>()){
                col.GetComponent<Enemy>().takeDamage(damage);
            }
 
        }

        // Only the client that owns the hit player's PhotonView sends the damage, so each hit goes
        // out once, as an RPC to every client.
        if(col.GetComponent<playerStat>()!=null && col.GetComponent<PhotonView>().Owner.NickName!=user ){
            if(col.GetComponent<PhotonView>().IsMine){
            col.GetComponent<PhotonView>().RPC("takeDamage",RpcTarget.All,damage);
            }
        }
    }

    IEnumerator waitForLoopCollider(){
         GetComponent<BoxCollider2D>().enabled = true;
        yield return new WaitForSeconds(0.2f);
        canWait = true;
    }

    [PunRPC]
    public void setUser_n_Damage(string _user,float amount){
        user = _user;
        damage = amount;
    }
}
