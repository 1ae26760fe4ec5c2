/*
 * Starts a networked session in this scene. Awake publishes the instance. Start spawns the local
 * player through PhotonNetwork.Instantiate, gives it the chosen class and a house position, asks
 * houseSpawing to place a house, and then deactivates this object. _className and _raceName are
 * static and are read here and in ReceivePlayerSpawn.
 */
using UnityEngine;
using Photon.Pun;

public class gameManagerServer : MonoBehaviourPunCallbacks
{
    public static gameManagerServer instance;
    public GameObject player;
    public Transform spawnpoint;
    public static string _className;
     public static string _raceName;
    public GameObject cam;
    public houseSpawing house_spawing;
    void Awake(){
        instance = this;
    }

    void Start(){
        
        cam.SetActive(false);
       GameObject playerClone = PhotonNetwork.Instantiate(player.name,spawnpoint.position,Quaternion.identity);
       playerClone.GetComponent<playerSetup>()._myClass = _className;
       // The position is read before spawningPlayerHouse, whose RPC shifts housePos by 20 units on
       // x.
       playerClone.GetComponent<playerStat>().setPlayerHousePos(house_spawing.housePosGive());
       house_spawing.spawningPlayerHouse();
        // Once deactivated, Update stops running, but the static instance still points to this
        // object.
        gameObject.SetActive(false);
    }


    public void ReceivePlayerSpawn(PhotonView playerPV){
        playerPV.GetComponent<playerSetup>().setClassNRacePlayer(_className,_raceName);
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.C)){
            print(_className);
        }
    }
    
}
