/*
 * Removes a networked object timeDelete seconds after it starts; only the owning client calls
 * PhotonNetwork.Destroy, and other clients skip it.
 */
using UnityEngine;
using Photon.Pun;

public class forceDelete : MonoBehaviour
{
    public float timeDelete;
    PhotonView pv;
    void Start()
    {
        pv = GetComponent<PhotonView>();
        Invoke("destroySelf",timeDelete);
    }

    void destroySelf(){
        if(!pv.IsMine){
          return;
        }
        PhotonNetwork.Destroy(pv);
    }
}
