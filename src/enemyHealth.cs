/*
 * Health holder whose takeDamage subtracts from currentHp with no floor, logs the hit, and shows
 * the number through the showDamageText on the same object.
 */
using UnityEngine;
public class enemyHealth : MonoBehaviour
{
    public float maxHp;
    public float currentHp;

    public void takeDamage(float amount){
        currentHp -= amount;
        print(transform.name + " took damage : " + amount);
        
        GetComponent<showDamageText>().activate_showing(amount);
        
    }
}
