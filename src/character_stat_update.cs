/*
 * Rewrites five stat labels every frame from the playerStat on the player's root object. Each
 * label shows the applied value, then its parts as base plus worn bonus, times the multiplier.
 */
using UnityEngine;
using TMPro;

public class character_stat_update : MonoBehaviour
{
    public TextMeshProUGUI hp_text;
    public TextMeshProUGUI melee_text;
    public TextMeshProUGUI magic_text;
    public TextMeshProUGUI range_text;
    public TextMeshProUGUI speed_text;
    private playerStat playerStatScript;

    void Start()
    {
        playerStatScript = transform.root.GetComponent<playerStat>();
    }

    void Update()
    {
        // Because this runs every frame, the labels follow stat changes without any notification.
        updatingStat();
    }

    private void updatingStat(){
        // For example, maxhp 100, hp_wear 20 and multi_hp 1.5 read "HP : <apply_maxhp> ((100 + 20)
        // x 1.5)". The first number is shown as stored and is not computed here.
        hp_text.text = "HP : " + playerStatScript.apply_maxhp.ToString() + " ((" + playerStatScript.maxhp.ToString() + " + " + playerStatScript.hp_wear.ToString() + ") x " + playerStatScript.multi_hp.ToString() + ")";
        melee_text.text = "Melee : " + playerStatScript.apply_melee.ToString() + " ((" + playerStatScript.melee.ToString() + " + " + playerStatScript.melee_wear.ToString() + ") x " + playerStatScript.multi_melee.ToString() + ")";
        magic_text.text = "Magic : " + playerStatScript.apply_magic.ToString() + " ((" + playerStatScript.magic.ToString() + " + " + playerStatScript.magic_wear.ToString() + ") x " + playerStatScript.multi_magic.ToString() + ")";
        range_text.text = "Range : " + playerStatScript.apply_range.ToString() + " ((" + playerStatScript.range.ToString() + " + " + playerStatScript.range_wear.ToString() + ") x " + playerStatScript.multi_range.ToString() + ")";
        speed_text.text = "Speed : " + playerStatScript.apply_speed.ToString() + " ((" + playerStatScript.speed.ToString() + " + " + playerStatScript.speed_wear.ToString() + ") x " + playerStatScript.multi_speed.ToString() + ")";
    }
}
