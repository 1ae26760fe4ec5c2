/*
 * A networked bomb that shows its countdown on a floating label. When the countdown ends it
 * switches to its explosion sprite, enables its trigger collider and shakes the camera of each
 * player within 6 units. While the collider is on, a Player entering it sends takeDamage from that
 * player's own client. One second after detonation the owner removes it on every client.
 */
using UnityEngine;
using TMPro;
using Photon.Pun;

public class bomb : MonoBehaviour
{
    [SerializeField]private float damage;
    [SerializeField]private float timeWait = 5;
    [SerializeField]private Sprite explodeSprite;
    private SpriteRenderer sr;
    [SerializeField]private TextMeshPro text;
    private bool isExplode = false;
    private PhotonView pv;
    private BoxCollider2D boxCol;
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        pv = GetComponent<PhotonView>();
        boxCol = GetComponent<BoxCollider2D>();
    }

    void Update()
    {
        timeWait -= Time.deltaTime;
        // The "#.0" format drops the leading zero, so 0.4 shows as ".4".
        text.text = (timeWait).ToString("#.0");
        if(timeWait <= 0){
            boxCol.enabled = true;
            transform.localScale = Vector3.one;
            text.gameObject.SetActive(false);
            explode();
            // Removal waits until one second after detonation, and only the owner sends it so it
            // is sent once; AllBuffered also removes the bomb for clients who join later.
            if(timeWait <= -1 && pv.IsMine){
                pv.RPC("destroySelf",RpcTarget.AllBuffered);
            }
        }
    }

    void explode(){
        // Update calls this every frame once the timer has run out; the flag limits the sprite
        // change and camera shake to the first call.
        if(isExplode == true)return;
        sr.sprite = explodeSprite;
        sr.sortingOrder = -9;
        playerSetup[] player = FindObjectsOfType<playerSetup>();
        foreach(playerSetup target in player){
            float distance = Vector3.Distance(target.transform.position,transform.position);
            if(distance < 6){
                target.shakeCamera();
            }
        }
        isExplode = true;
    }

    void OnTriggerEnter2D(Collider2D col){
        if(col.tag != "Player")return;
        // Only the client that owns the hit player reports the hit, so the damage is sent once
        // rather than once per client.
        if(col.GetComponent<PhotonView>().IsMine){
            col.GetComponent<PhotonView>().RPC("takeDamage",RpcTarget.All,damage);
        }
    }
    
    [PunRPC]
    private void destroySelf(){
        Destroy(gameObject);
    }
}
