using UnityEngine;

/// <summary>
/// One entry of the skill table in skillListMaster.
/// </summary>
[System.Serializable]
public struct skillinfoStruct
{
    public enum skill_rarities{
        Common,
        Rare,
        Epic,
        Legendary,
        Luxurious,
        Mythical
    }

    public int skill_id;
    public string skillName;
    public string skillDetail;
    public Sprite icon;
    public GameObject skillPrefabs;
    public skill_rarities skill_rarity;
}
