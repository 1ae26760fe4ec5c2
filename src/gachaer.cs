/*
 * Trigger zone for the gacha NPC. When the local player enters, it shows a hint and remembers that
 * collider, and pressing Space hides the hint and opens that player's gacha board. Leaving the
 * zone clears the hint and the stored collider; only the owning client reacts.
 */
using UnityEngine;
using Photon.Pun;
public class gachaer : MonoBehaviour
{
    bool isTalking = false;
    Collider2D targetCol = null;
    void Update()
    {

          // isTalking is tested before targetCol, and && stops early, so targetCol is not touched
          // while no player is inside.
          if(Input.GetKeyDown(KeyCode.Space) && isTalking == true && targetCol.GetComponent<PhotonView>().IsMine){
            targetCol.GetComponent<uiPlayer>().hideHintText();
            targetCol.GetComponent<gachaSystem>().openGachaBoard();
            // Cleared so that Space opens the board only once per entry.
            isTalking = false;
          }
    }

    void OnTriggerEnter2D(Collider2D col){
        if(col.tag =="Player" && col.GetComponent<PhotonView>().IsMine){
            col.GetComponent<uiPlayer>().setHintText("Press Space For Gacha");
            isTalking = true;
            targetCol = col;

        }
    }

    void OnTriggerExit2D(Collider2D col){
        if(col.tag =="Player" && col.GetComponent<PhotonView>().IsMine){
                   isTalking = false;
                  col.GetComponent<uiPlayer>().hideHintText();
                  targetCol = null;
        }
    }
}
