/*
 * Moves a projectile along its local right axis at speed and removes it after timeDestroy seconds.
 * Only the owner sends the destroy RPC, which is buffered so clients joining later also drop the
 * object.
 */
using UnityEngine;
using Photon.Pun;

public class forceMove : MonoBehaviour
{
   public float speed;
    public float timeDestroy;
    PhotonView pv;
    void Start()
    {
        pv = GetComponent<PhotonView>();
        Invoke("destroyFunction",timeDestroy);
    }

 
    void Update()
    {
        // Translate works in local space here, so the object's rotation sets its direction.
        transform.Translate(Vector2.right*speed*Time.deltaTime);
    }

    void destroyFunction(){
        if(!pv.IsMine){
          return;
        }
        pv.RPC("destroySelf",RpcTarget.AllBuffered);
    }

    [PunRPC]
    void destroySelf(){
        Destroy(gameObject);
    }
}
