/*
 * Held-item display that the owning client turns toward the mouse every frame. changeItemIcon, an
 * RPC, swaps the sprite by item id on each client that receives it.
 */
using UnityEngine;
using Photon.Pun;
public class itemHolder : MonoBehaviour
{
    public Transform itemHolderTransform;
    public SpriteRenderer itemIcon;
    PhotonView pv;
    itemListMaster itemMaster;
    void Start()
    {
       pv = GetComponent<PhotonView>();
       itemMaster = FindObjectOfType<itemListMaster>();
    }

    void Update()
    {
        if(pv.IsMine == false){
            return;
        }
       aimItemByMousePosition();
    }

    [PunRPC]
    void changeItemIcon(int item_id){
        
        foreach(itemStruct item in itemMaster.itemList){
            if(item.item_id == item_id){
              itemIcon.sprite = item.item_icon;  
            }
        }

    }

    void aimItemByMousePosition(){
       // Vector from the holder's screen position to the mouse; Atan2 turns it into degrees, so a
       // mouse straight up gives 90 and straight left gives 180.
       Vector3 difference = Input.mousePosition - Camera.main.WorldToScreenPoint(itemHolderTransform.position);
       float rotateZ = Mathf.Atan2(difference.y,difference.x) * Mathf.Rad2Deg;
       // When aiming left, past ±90 degrees, the icon's y scale is flipped so the rotated sprite
       // is not drawn upside down.
       if(rotateZ > -90 && rotateZ < 90){
        itemIcon.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
       }else{
        itemIcon.transform.localScale = new Vector3(0.1f,-0.1f,0.1f);
       }
       itemHolderTransform.rotation = Quaternion.AngleAxis(rotateZ,Vector3.forward);
    }
}
