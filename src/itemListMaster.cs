/*
 * Scene-wide item table that items, inventory and holders find with FindObjectOfType and search by
 * id.
 */
using UnityEngine;

public class itemListMaster : MonoBehaviour
{
    public itemStruct[] itemList;
}
