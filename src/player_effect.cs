/*
 * Shows or hides a player when run as an RPC: true restores the sprite, the name and the health
 * canvas, while false makes the sprite transparent and hides the other two.
 */
using UnityEngine;
using Photon.Pun;

public class player_effect : MonoBehaviour
{
    PhotonView pv;
    void Start()
    {
        pv = GetComponent<PhotonView>();
    }

    [PunRPC]
    public void take_invisible(bool _bool){
        transform.Find("sprite").GetComponent<SpriteRenderer>().color = _bool ? new Color(1f,1f,1f,1f):new Color(1f,1f,1f,0f);
        transform.Find("nameText").gameObject.SetActive(_bool);
        transform.Find("worldspace_canvas").gameObject.SetActive(_bool);

        if(_bool){
            // The owner keeps its own world-space health bar hidden, even after becoming visible
            // again.
            if(pv.IsMine){
                transform.Find("worldspace_canvas").gameObject.SetActive(false);
            }
        }
    }
}
