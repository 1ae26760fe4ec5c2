/*
 * When the local player presses the key, the skill is off cooldown and there is enough mana, this
 * sends bombThrow to all clients. Only the owner's copy spawns a networked bomb, rotated toward
 * the mouse.
 */
using UnityEngine;
using Photon.Pun;

public class bombSkill : skillSet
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
        if(!pv.IsMine)return;
        if(Input.GetKeyDown(keycode) && isCooldown == false && checkPlayerManaIsEnough() == true){
            pvSelf.RPC("bombThrow",RpcTarget.All);
            isCooldown = true;
            makeThisSkillCooldown();
        }
    }

    [PunRPC]
    public void bombThrow(){
        // The mouse position only means something on the owner's machine, so other clients ignore
        // the RPC.
        if(!pv.IsMine)return;
        Vector3 difference = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
        float rotZ = Mathf.Atan2(difference.y,difference.x) * Mathf.Rad2Deg;
        PhotonNetwork.Instantiate("bomb",transform.position,Quaternion.AngleAxis(rotZ, Vector3.forward));
    }
}
