/*
 * Applies a chosen race by finding it by name and copying its stat multipliers onto the player's
 * playerStat.
 */
using UnityEngine;
using TMPro;           //To access the TMP namespace in order to use TMP features.
using UnityEngine.UI;

public class raceController : MonoBehaviour
{
    public raceStruct[] raceStructs;
    public playerStat player;

    public void setUpRace(string _raceName){
        foreach(raceStruct _race in raceStructs){
            if(_race.raceName == _raceName){
                player.multi_hp = _race.multi_hp;
                player.multi_melee = _race.multi_melee;
                player.multi_magic = _race.multi_magic;
                player.multi_range = _race.multi_range;
                player.multi_speed = _race.multi_speed;

                // The player starts at full adjusted health; for example, maxhp 100 with multi_hp
                // 1.2 gives 120.
                player.currenthp = player.maxhp * _race.multi_hp;
            }
        }
    }

}
