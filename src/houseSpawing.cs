/*
 * Lines player houses up in a row. Each buffered moveHousePos RPC builds a house at housePos on
 * every client, including clients that join later. It then moves housePos 20 units along x, so
 * houses land at x 0, 20, 40 and so on from the start point.
 */
using UnityEngine;
using Photon.Pun;

public class houseSpawing : MonoBehaviour
{
    public Transform housePos;
    public GameObject playerHouse;
    PhotonView pv;
    void Start()
    {
       pv = GetComponent<PhotonView>(); 
    }

    [PunRPC]
    void moveHousePos(){
        print(pv.Owner.NickName + " did it!");
        Instantiate(playerHouse,housePos.position,housePos.rotation);
        print(housePos.position);
        housePos.position = housePos.position + new Vector3(20,0,0);
    }

    public void spawningPlayerHouse(){
        pv.RPC("moveHousePos",RpcTarget.AllBuffered);
    }

    public Vector3 housePosGive(){
        return housePos.position;
    }

    

}
