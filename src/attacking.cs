/*
 * Runs the local player's basic attack. A left click outside the UI, once the countdown has run
 * out, recomputes the cooldown from the speed stat and sends attack_basic to all clients. Only the
 * owner's copy spawns a networked projectile aimed at the mouse. The projectile prefab comes from
 * the equipped item, looked up by id in itemListMaster, and the damage is the playerStat value
 * that matches that item's weapon type. Two seconds after Start, the owner equips item 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class attacking : MonoBehaviour
{
    public GameObject whichAttack;
    [Header("Setting Basic Attack")]
    public float cooldown_attack;
    public float damage_use;
    /// <summary>
    /// Seconds left before the next attack: Update counts it down, and each attack resets it to
    /// cooldown_attack.
    /// </summary>
    private float timeWait;

    PhotonView pv;

    void Start(){
        pv = GetComponent<PhotonView>();
        if(!pv.IsMine)return;
        StartCoroutine(waitAfewForApplyStat());
    }

    void Update()
    {
        if(!pv.IsMine)return;
        if(timeWait > 0){
            timeWait -= Time.deltaTime;
        }
        if(Input.GetMouseButtonDown(0) && timeWait <= 0 && !IsMouseOverUI()){
            // Recomputing here keeps the cooldown in step with speed changes made since the last
            // attack.
            changeCooldown_attack();
            pv.RPC("attack_basic",RpcTarget.All);
            timeWait = cooldown_attack;
        }
    }

    public void changeBasicAttack(int item_id){
        if(!pv.IsMine)return;
        changeDamage_use(item_id);
        changeCooldown_attack();

        itemListMaster itemMaster = FindObjectOfType<itemListMaster>();
        // If several items share the id, the last match sets whichAttack, and each match sends its
        // own icon RPC.
        foreach(itemStruct item in itemMaster.itemList){
            if(item.item_id == item_id){
                whichAttack = item.attack_for_spawing;
                pv.RPC("changeItemIcon",RpcTarget.All,item_id);
            }
        }
    }

    public void changeDamage_use(int item_id){
        itemListMaster itemMaster = FindObjectOfType<itemListMaster>();
        playerStat stat = transform.root.GetComponent<playerStat>();
        stat.updateStatMulti();

        foreach(itemStruct item in itemMaster.itemList){
            if(item.item_id == item_id){
                if(item.weapon_type == itemStruct.Weapon_type.Melee){
                    damage_use = stat.apply_melee;
                }
                else if(item.weapon_type == itemStruct.Weapon_type.Magic){
                    damage_use = stat.apply_magic;
                }
                else if(item.weapon_type == itemStruct.Weapon_type.Range){
                    damage_use = stat.apply_range;
                }
            }
        }
    }

    public void changeCooldown_attack(){
        var PlayerStat = transform.root.GetComponent<playerStat>();
        // This is linear in apply_speed: speed 0 gives 110/200 = 0.55 s, and speed 10 gives 80/200
        // = 0.4 s. From about 36.7 upward the value is zero or below, so the countdown never holds
        // back a click.
        cooldown_attack = (-3 * PlayerStat.apply_speed + 110) / 200;
    }

    private bool IsMouseOverUI()
    {
        return UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject();
    }

    [PunRPC]
    private void attack_basic(){
        // The RPC reaches every client, but only the owner spawns, so one projectile exists across
        // the network; the mouse position is read on the owner's machine.
        if(!pv.IsMine)return;
        Vector3 difference = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
        float rotZ = Mathf.Atan2(difference.y,difference.x) * Mathf.Rad2Deg;
        GameObject spawnAttack = PhotonNetwork.Instantiate(whichAttack.name,transform.root.position,Quaternion.AngleAxis(rotZ, Vector3.forward));
        spawnAttack.GetComponent<PhotonView>().RPC("setUser_n_Damage",RpcTarget.All,pv.Owner.NickName,damage_use);
    }

    IEnumerator waitAfewForApplyStat(){
        yield return new WaitForSeconds(2);
        changeBasicAttack(0);
    }
}
