/*
 * Floating damage number. It spawns tilted by a random whole angle from -20 to 19 degrees and
 * drifts along its tilted up axis. It shows the amount passed to changeAmount with one decimal
 * place. After timeDestroy seconds the owner removes it on all clients.
 */
using UnityEngine;
using TMPro;
using Photon.Pun;

public class changeDamageTextShowing : MonoBehaviour
{
    public TextMeshPro damage_text;
    public float speed;
    public float timeDestroy;
    PhotonView pv;

    void Start(){
        pv = GetComponent<PhotonView>();
        float rnd_Z = Random.Range(-20,20);
        transform.eulerAngles = new Vector3(0,0,rnd_Z);
        Invoke("destroyFunction",timeDestroy);
    }

    void Update()
    {
        transform.Translate(Vector2.up * speed * Time.deltaTime);
    }

    private void destroyFunction(){
        if(!pv.IsMine)return;
        pv.RPC("destroySelf",RpcTarget.AllBuffered);
    }
    
    [PunRPC]
    private void destroySelf(){
        Destroy(gameObject);
    }

    [PunRPC]
    private void changeAmount(float amount){
        damage_text.text = amount.ToString("F1");
    }
}
