/*
 * Holds one item's data as a serializable value type: an id, a name, detail text and an icon, an
 * Item_type category, a Weapon_type, the attack_for_spawing GameObject, a price, and six float
 * increases for hp, melee, magic, range, speed and mana.
 */
using UnityEngine;

/// <summary>
/// One entry of the item table in itemListMaster.
/// </summary>
[System.Serializable]
public struct itemStruct
{
    public enum Item_type{
        Food,
        Potion,
        Object,
        Head,
        Body,
        Weapon
    }

    public enum Weapon_type{
        Melee,
        Magic,
        Range
    }

    public int item_id;
    public string item_name;
    public string item_detail;
    public Sprite item_icon;
    public Item_type item_type;
    /// <summary>
    /// Every item carries a weapon_type, whatever its item_type is.
    /// </summary>
    public Weapon_type weapon_type;
    public GameObject attack_for_spawing;
    public int price;
    public float hp_increase;
    public float melee_increase;
    public float magic_increase;
    public float range_increase;
    public float speed_increase;
    public float mana_increase;
}
