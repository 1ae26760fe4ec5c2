/// <summary>
/// A serializable value type that declares no fields, so each instance carries no data.
/// </summary>
[System.Serializable]
public struct basicAttackStruct
{
}
