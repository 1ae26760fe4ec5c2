/*
 * Holds an inspector-assigned array of basicAttackStruct entries and has no behaviour of its own.
 */
using UnityEngine;

public class attackListMaster : MonoBehaviour
{
    public basicAttackStruct[] basicAttackList;
}
