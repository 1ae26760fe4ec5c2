/*
 * Moves the object along its local right axis at a speed that eases toward zero each frame and
 * snaps to 0 once it reaches 0.1 or less.
 */
using UnityEngine;

public class bombMove : MonoBehaviour
{
    public float speed;
    public float lerpTime;
    void Start()
    {
        
    }

    void Update()
    {
        if(speed > 0.1){
            speed = Mathf.Lerp(speed,0,lerpTime*Time.deltaTime);
        }else{
            speed = 0;
        }
        transform.Translate(Vector2.right * speed * Time.deltaTime);
    }
}
