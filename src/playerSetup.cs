/*
 * Sets up a networked player. Only the client that owns the PhotonView turns on the camera, chat
 * input, health and control scripts and registers with gameManagerServer, while every client
 * labels the player with the owner's nickname. Chat lines and the chosen class and race reach all
 * clients by RPC. A chat bubble hides itself two seconds after the latest message.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class playerSetup : MonoBehaviour
{
    [Header("Class System")]
    public string _myClass = "";
    public string _myRace = "";

    public static playerSetup instance;
    public TextMeshPro name_text;
    PhotonView pv;
    public GameObject cam;
    public GameObject textOnline;

    [Header("UI")]
    public TMP_InputField inputField;
    public GameObject inputerCanva;

    [Header("Script")]
    public classController ClassControllerScript;
    public raceController RaceControllerScript;
    public movement MovementScript;
    public GameObject AttackingList;
    public uiPlayer uiPlayerScript;
    public inventory inventoryScript;

    [Header("test skill List")]
    public GameObject slashSkillPrefab;
    public GameObject bombSkillPrefab;

    public GameObject worldspace_canvas;


    private void Awake() {
        // Every spawned player's Awake overwrites this, so with several players it holds whichever
        // one awoke last.
        instance = this;
    }
    void Start()
    {
        pv = GetComponent<PhotonView>();
        // Everything in this block runs only on the owning client; remote copies keep these
        // objects and components as the prefab left them.
        if(pv.IsMine){
            cam.SetActive(true);
            inputerCanva.SetActive(true);

            //THIS MONOBEHAVIOUR IS CONTROLLING health
            GetComponent<playerStat>().enabled = true;

            //worldspace canvas
            worldspace_canvas.SetActive(false);


            //change name plate
            name_text.color = new Color(0,0.2315674f,1);
            
            //get player name into server
            gameManagerServer.instance.ReceivePlayerSpawn(pv);

            //controlling
            ClassControllerScript.enabled = true;
            MovementScript.enabled = true;
            uiPlayerScript.enabled = true;
            inventoryScript.enabled = true;
        }

        // This runs for every copy, so each client labels every player with that player's owner
        // nickname.
        name_text.text = pv.Owner.NickName;
        

        


    }

    public bool ifTyping(){
        return inputField.isFocused;
    }

    public void sendText(){
        // Only the owner broadcasts, and RpcTarget.All also runs showTextOnline on the sender's
        // own copy.
        if(!pv.IsMine)return;

        pv.RPC("showTextOnline",RpcTarget.All,inputField.text);
        // Deactivating the field drops its focus, so ifTyping reports false after a message is
        // sent.
        inputField.DeactivateInputField();

        inputField.text = "";
    }

    public void shakeCamera(){
        cam.GetComponent<Animator>().SetTrigger("shake");
    }

    [PunRPC]
    void showTextOnline(string context){
        textOnline.SetActive(true);
        textOnline.GetComponent<TextMeshPro>().text = context;

        // A newer message gets its own two seconds.
        StopAllCoroutines();
        StartCoroutine(waitForSec(2));
    }

    public void setClassNRacePlayer(string _className, string _raceName){

        //setup class
        ClassControllerScript.setContentOfSkillTree(_className);
        //setup race
        RaceControllerScript.setUpRace(_raceName);

        // Skill tree and race stats are applied locally; the RPC then only records the two names
        // on every copy.
        pv.RPC("setClassNRacePlayer_server",RpcTarget.All,_className,_raceName);
    }

    [PunRPC]
    public void setClassNRacePlayer_server(string _className, string _raceName){
        
        _myClass = _className;
        _myRace = _raceName;
    }

    IEnumerator waitForSec(float time){
        yield return new WaitForSeconds(time);

        textOnline.SetActive(false);
    }
    

    
    
}
