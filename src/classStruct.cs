/*
 * Pairs a ClassName string with the GameObject held in skilltree, in a value type marked
 * serializable for Unity.
 */
using UnityEngine;

[System.Serializable]
public struct classStruct
{
    public string ClassName;
    public GameObject skilltree;
}
