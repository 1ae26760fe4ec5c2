/*
 * On the owning client only, spawns a networked damage-number prefab at the player's position. An
 * RPC then tells every client's copy which amount to display.
 */
using UnityEngine;
using Photon.Pun;

public class showDamageText : MonoBehaviour
{
    PhotonView pv;

    void Start()
    {
        pv = GetComponent<PhotonView>();
    }

    public void activate_showing(float amount){
        if(!pv.IsMine)return;

        print("amount to show on damage text is " + amount);

        var newObj = PhotonNetwork.Instantiate("showingDamageTextPrefab",transform.position,Quaternion.identity);
        newObj.GetComponent<PhotonView>().RPC("changeAmount",RpcTarget.All,amount);
    }
}
