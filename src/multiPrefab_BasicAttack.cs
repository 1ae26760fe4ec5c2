/*
 * Pushes an attacker's name and damage value onto the forceDamage component of every hit collider
 * listed in child. It works through RPCs, so each client's copy of the prefab receives the same
 * values.
 */
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class multiPrefab_BasicAttack : MonoBehaviour
{
    PhotonView pv;
    public List<GameObject> child = new List<GameObject>();

    void Start()
    {
        pv = GetComponent<PhotonView>();
    }

    [PunRPC]
    void setUser_n_Damage(string _user, float amount)
    {
        // One RPC carries both values, applying the user first and then the damage, instead of two
        // separate network messages.
        setUser(_user);
        setDamage(amount);
    }

    [PunRPC]
    void setUser(string player_name)
    {
        print(player_name);
        foreach (GameObject hit_collider in child)
        {
            hit_collider.GetComponent<forceDamage>().user = player_name;
        }
    }

    [PunRPC]
    void setDamage(float damage)
    {
        print(damage);
        foreach (GameObject hit_collider in child)
        {
            hit_collider.GetComponent<forceDamage>().damage = damage;
        }
    }
}
