/// <summary>
/// Pairs an item_id with an int amount in a serializable value type.
/// </summary>
[System.Serializable]
public struct shoppingStruct
{
    public int item_id;
    public int amount;
}
