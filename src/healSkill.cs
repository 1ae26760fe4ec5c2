/*
 * Heal skill. When its key is pressed with enough mana and no cooldown, the owning client restores
 * 15 percent of maximum HP, then asks every client to run spawnHealingEffect. Only the owner of
 * the root player spawns the networked effect, so it appears once.
 */
using UnityEngine;
using Photon.Pun;
public class healSkill : skillSet
{
    PhotonView pv;
    PhotonView pvSelf;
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
        if(Input.GetKeyDown(keycode)&& checkPlayerManaIsEnough()==true && isCooldown==false){
            healing();
           pvSelf.RPC("spawnHealingEffect",RpcTarget.All);
            makeThisSkillCooldown();
        }
    }

    void healing(){
       playerStat _playerstat = pv.GetComponent<playerStat>();
       // For example, maxhp 200 heals 30.
       float calculateHP = _playerstat.maxhp * 0.15f;
       _playerstat.increaseCurrentHp(calculateHP);

    }

    [PunRPC]
    void spawnHealingEffect(){
         if(!pv.IsMine){
            return;
          }
           PhotonNetwork.Instantiate("HealEffect",transform.position,Quaternion.identity);
    }
}
