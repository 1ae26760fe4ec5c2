/*
 * Holds the scene's skill table, which skill buttons search by id.
 */
using UnityEngine;

public class skillListMaster : MonoBehaviour
{
    public skillinfoStruct[] skillList;
}
