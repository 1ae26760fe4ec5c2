/*
 * Component with empty Start and Update, so it does nothing.
 */
using UnityEngine;

public class menuUIManager : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
