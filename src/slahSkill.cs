/*
 * A melee skill. When its key is pressed, off cooldown and with enough mana, it spawns a sword
 * slash aimed at the mouse and passes the slash the owner's nickname and melee damage.
 */
using UnityEngine;
using Photon.Pun;

public class slahSkill : skillSet
{
    PhotonView pv;

    PhotonView pvSelf;

    void Start() {
        pvSelf = GetComponent<PhotonView>();
        pv = transform.root.GetComponent<PhotonView>();
    }

    void Update() {

        if(!pv.IsMine)
            return;

        if(Input.GetKeyDown(keycode)){
            if(!isCooldown && checkPlayerManaIsEnough()){
                // Sent to all clients, but spawnSlash continues only where the root view is mine,
                // so the slash is network-instantiated once.
                pvSelf.RPC("spawnSlash", RpcTarget.All);
                isCooldown = true;
                makeThisSkillCooldown();
            }
        }
    }

    [PunRPC]
    void spawnSlash() {

        if(!pv.IsMine)
            return;

        float SwordDamage = pv.GetComponent<playerStat>().apply_melee;
        Vector3 direction = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);

        // Atan2 turns the screen-space offset into a z angle; a cursor straight above the player
        // gives 90 degrees.
        float rotateZ = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

        GameObject slash = PhotonNetwork.Instantiate("sword_slash", transform.position, Quaternion.AngleAxis(rotateZ, Vector3.forward));

        slash.GetComponent<PhotonView>().RPC("setUser_n_Damage", RpcTarget.All, pv.Owner.NickName, SwordDamage);
    }

}
