/*
 * Adds expGiver experience to the assigned playerStat each time increaseExp is called.
 */
using UnityEngine;

public class cheatMenu : MonoBehaviour
{
    public playerStat PlayerStatScript;
    public float expGiver;
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void increaseExp(){
        PlayerStatScript.addExp(expGiver);
    }
}
