/// <summary>
/// Holds a raceName and five floats, multi_hp through multi_speed, one for each stat.
/// </summary>
[System.Serializable]
public struct raceStruct
{
    public string raceName;
    public float multi_hp;
    public float multi_melee;
    public float multi_magic;
    public float multi_range;
    public float multi_speed;
}
