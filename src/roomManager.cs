/*
 * Runs the lobby flow. StartGame checks that a class, a race and a name were chosen, then
 * connects. Photon callbacks carry control from the master server to the lobby and then to a
 * single fixed room. On joining, the choices are handed to gameManagerServer before scene 1 loads.
 */
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using TMPro;
using Photon.Realtime;
using UnityEngine.SceneManagement;


public class roomManager : MonoBehaviourPunCallbacks
{
    public static roomManager instance;
    public GameObject connectingPanel;

    [Header("UI")]
    public TMP_InputField inputField;
    public GameObject enternamePanel;
    public GameObject bgVideo;

    public string _className = "";
    public string _raceName = "";


    [Space]public GameObject cam;

    public List<string> playerNameList = new List<string>();

    private void Awake() {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {

    }
  
    public override void OnConnectedToMaster()
    {
        base.OnConnectedToMaster();
        Debug.Log("Connecting to Lobby...");
        connectingPanel.SetActive(true);
        PhotonNetwork.JoinLobby();
    }

    public override void OnJoinedLobby()
    {
        base.OnJoinedLobby();
        Debug.Log("Connecting to Room");
        // Every player joins or creates the same room named room1, so all players share one
        // session.
        PhotonNetwork.JoinOrCreateRoom("room1",null,null);
    }

     public override void OnJoinedRoom()
    {
        base.OnJoinedRoom();
        Debug.Log("Connected to Room");

        // These are stored in static fields, which keeps them through the scene load that follows.
        gameManagerServer._className = _className;
        gameManagerServer._raceName = _raceName;
        

        PhotonNetwork.LoadLevel(1);
    }

    public void StartGame(){
        // An empty string means nothing was picked yet, so the button does nothing until class,
        // race and name are all filled in.
        if(_className == "" || _raceName == "")return;
        if(inputField.text == "")return;

        Debug.Log("Connecting...");
        // The nickname is set before connecting, so the spawned player can show it through its
        // owner's NickName.
        PhotonNetwork.LocalPlayer.NickName = inputField.text;
        enternamePanel.SetActive(false);
        connectingPanel.SetActive(true);
        Destroy(bgVideo);
        PhotonNetwork.ConnectUsingSettings();
    }


    [PunRPC]
    void updatePlayerNameList(string _playerName){
        print("are you doing this?");

        playerNameList.Add(_playerName);
    }

    bool checkPlayerNameHasUsed(string _playerName){

        foreach(string name in playerNameList){
            if(name == _playerName){
                return true;
            }
        }

        return false;
    }
}
