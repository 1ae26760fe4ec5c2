/*
 * Moves the player's root object to the mouse's world position when the skill key is pressed with
 * enough mana and no cooldown.
 */
using UnityEngine;
using Photon.Pun;

public class teleportSkill : skillSet
{
    PhotonView pv;
    PhotonView pvSelf;

    public float usable_distance;

    void Start()
    {
        pvSelf = GetComponent<PhotonView>();
        pv = transform.root.GetComponent<PhotonView>();
    }
    void Update()
    {
        if(!pvSelf.IsMine)
            return;

        if(Input.GetKeyDown(keycode)){
            if(checkPlayerManaIsEnough() && !isCooldown){
                teleportByMouse();

                makeThisSkillCooldown();
            }
        }

    }

    void teleportByMouse(){
        Vector2 v = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The screen point is reduced to 2D before the range check. Targets at or beyond
        // usable_distance are ignored, though the cooldown still starts.
        if(Vector2.Distance(v, pv.transform.position) < usable_distance){
            pv.transform.position = v;
        }
    }

}
