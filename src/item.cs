/*
 * A pickup lying in the world. Start looks up its id in itemListMaster to set the icon and name.
 * When the local player touches it and has room, the item goes into that player's inventory and a
 * buffered RPC removes the pickup on every client. Other clients' player objects are ignored, so
 * each client handles only its own player's pickups.
 */
using UnityEngine;
using Photon.Pun;
using TMPro;
public class item : MonoBehaviour
{
    public int item_id;
    public SpriteRenderer sr;
    public TextMeshPro item_name_text;
    itemListMaster _itemMaster;
    PhotonView pv;
    void Start()
    {
        _itemMaster = FindObjectOfType<itemListMaster>();
        pv = GetComponent<PhotonView>();  
        setUpItem();
    }

    void OnTriggerEnter2D(Collider2D col){
        if(col.tag == "Player"){
            if(col.GetComponent<PhotonView>().IsMine == false){
            return;
        }
            if(col.GetComponent<inventory>().isInventoryFull(item_id)){
                return;
            }
            col.GetComponent<inventory>().putItemIntoInventory(item_id);
            // Buffered so that clients joining later do not see the pickup.
            pv.RPC("DestroySelf",RpcTarget.AllBuffered);
            
        }
    }

    void setUpItem(){
        foreach(itemStruct item in _itemMaster.itemList){
            // No break, so if several entries share the id, the last one wins.
            if(item.item_id == item_id){
                sr.sprite = item.item_icon;
                item_name_text.text = item.item_name;
            }
        }
    }

    [PunRPC]
    void DestroySelf(){
        Destroy(gameObject);
    }
}
