/*
 * Opens a shop when the local player stands in the seller's trigger and presses Space, handing the
 * seller's stock array to that player's shopping component. Only colliders owned by this client
 * count, so remote players never trigger the shop on this client.
 */
using UnityEngine;
using Photon.Pun;

public class seller : MonoBehaviour
{
    bool isTalking = false;
    public shoppingStruct[] shoppingList;

    Collider2D targetCol = null;


    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space) && isTalking){
            if(targetCol.GetComponent<PhotonView>().IsMine){
                targetCol.GetComponent<shopping>().sendShoppingItemList(shoppingList);
                targetCol.GetComponent<uiPlayer>().hideHintText();
                // isTalking is cleared once the shop opens, so opening it again needs leaving and
                // re-entering the trigger.
                isTalking = false;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D col) {
        if(col.GetComponent<PhotonView>().IsMine){
            col.GetComponent<uiPlayer>().setHintText("Press Space For Shopping");
            isTalking = true;
            targetCol = col;
        }
    }

    private void OnTriggerExit2D(Collider2D col) {
        if(col.GetComponent<PhotonView>().IsMine){
            isTalking = false;
            col.GetComponent<uiPlayer>().hideHintText();
            targetCol = null;
        }
    }


    public void getBackShoppingList(shoppingStruct[] _shoppingList){
        shoppingList = _shoppingList;
    }
}
