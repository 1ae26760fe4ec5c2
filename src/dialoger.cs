/*
 * Runs an NPC conversation for the local player. Entering the trigger shows the dialog canvas and
 * a hint. Each Space press then either opens the dialog, which stops the player's movement and
 * hides the skill board, or moves on one line, closing after the last. Lines appear one character
 * at a time with a talk sound, and leaving the trigger hides the canvas. targetCol holds the local
 * player's collider between these steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.Video;
using Photon.Pun;

public class dialoger : MonoBehaviour
{
	/// <summary>
	/// Null while no local player is in range, and Update does nothing then.
	/// </summary>
	private Collider2D targetCol = null;
    private bool isTalking = false;
    public string NPC_name;
    public string[] contentText;
    /// <summary>
    /// Index in contentText of the line on screen; it is reset to 0 on close, so the next talk
    /// starts from the first line.
    /// </summary>
    private int currentLine = 0;
    
    public GameObject dialogCanvas;

    public Sprite talker_sprite;

    public AudioSource dialogSoundEffect;

    private void OnTriggerEnter2D(Collider2D col){
        if(col.tag == "Player" && isTalking == false && col.GetComponent<PhotonView>().IsMine){
            dialogCanvas.SetActive(true);
            dialogCanvas.transform.Find("talkerImg").gameObject.SetActive(false);
            col.GetComponent<uiPlayer>().setHintText("Press Space For Talking");
            targetCol = col;
        }
    }
    
    void Update(){
        if(dialogCanvas.activeSelf == false)return;
        if(targetCol == null)return;
        //check Photon Pun Instance
        if(targetCol.GetComponent<PhotonView>().IsMine == false)return;
        if(Input.GetKeyDown(KeyCode.Space)){
            if(isTalking == false){
                dialogCanvas.transform.Find("talkerImg").gameObject.SetActive(true);
                dialogCanvas.transform.Find("talkerImg").GetComponent<Image>().sprite = talker_sprite;
                targetCol.GetComponent<movement>().setCanMove(false);
                isTalking = true;
                OpenDialog(targetCol.gameObject);
            }else{
                // With three lines, the presses go 0 → 1 → 2, and the press after that closes the
                // dialog.
                if(currentLine < contentText.Length - 1){
                    currentLine += 1;
                    var board = dialogCanvas.transform.Find("Frame").Find("board").gameObject;
                    displayContentText(contentText[currentLine]);
                    // The coroutine has already written the first character. This line shows the
                    // whole line until the coroutine's next step, 0.06 s later, replaces it with
                    // the first two characters.
                    board.transform.Find("ContentText").GetComponent<TextMeshProUGUI>().text = contentText[currentLine];
                }else{
                    CloseDialog();
                }
            }
        }
    }

    private void OnTriggerExit2D(Collider2D col){
        if(col.tag == "Player" && col.GetComponent<PhotonView>().IsMine){
            targetCol.GetComponent<uiPlayer>().hideHintText();
            dialogCanvas.SetActive(false);
            targetCol = null;
        }
    }

    public void displayContentText(string _contentLine){
        // Stops the previous line's typing so that two coroutines never write the text at the same
        // time.
        StopAllCoroutines();
        StartCoroutine(waitForSec(_contentLine));
    }

    public void OpenDialog(GameObject player){
        player.GetComponent<uiPlayer>().ManageSkillBoard(false);
        targetCol.GetComponent<uiPlayer>().hideHintText();
        dialogCanvas.transform.Find("Frame").gameObject.SetActive(true);
        var board = dialogCanvas.transform.Find("Frame").Find("board").gameObject;
        var _NameText = board.transform.Find("NameText");
        _NameText.GetComponent<TextMeshProUGUI>().text = NPC_name;
        displayContentText(contentText[currentLine]);
    }
    
    public void CloseDialog(){
        var talker = dialogCanvas.transform.Find("talkerImg").gameObject;
        talker.SetActive(false);
        dialogSoundEffect.Stop();
        targetCol.GetComponent<uiPlayer>().ManageSkillBoard(true);
        currentLine = 0;
        isTalking = false;
        targetCol.GetComponent<movement>().setCanMove(true);
        dialogCanvas.SetActive(false);
        var board = dialogCanvas.transform.Find("Frame").gameObject;
        board.SetActive(false);
    }

    IEnumerator waitForSec(string _contentLine){
        // Text grows by one character every 0.06 s, so a 50-character line takes about 3 s.
        string _result = "";
        dialogSoundEffect.Play();
        for(int i = 0;i < _contentLine.Length;i++){
            _result += _contentLine[i];
            var board = dialogCanvas.transform.Find("Frame").Find("board").gameObject;
            board.transform.Find("ContentText").GetComponent<TextMeshProUGUI>().text = _result;
            yield return new WaitForSeconds(0.06f);
        }
        // Reached only when the whole line has been typed; a coroutine stopped by
        // displayContentText never gets here.
        dialogSoundEffect.Stop();
    }
}
