/*
 * Pressing B sends an RPC to all clients, and each of them prints Hello.
 */
using UnityEngine;
using Photon.Pun;

public class testPhoton : MonoBehaviour
{
    PhotonView pv;

    void Start()
    {
        pv = GetComponent<PhotonView>();
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.B)){
            pv.RPC("testFunction", RpcTarget.All);
        }
    }

    [PunRPC]
    void testFunction(){
        print("Hello");
    }
}
