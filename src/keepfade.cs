/*
 * Fades a sprite out by lowering alpha by fade_power per second; fade_power 2 reaches 0 in half a
 * second. The colour is reset to white each frame.
 */
using UnityEngine;

public class keepfade : MonoBehaviour
{
   float fade_value = 1;
   public float fade_power;

   SpriteRenderer sr;
    void Start()
    {
      sr = GetComponent<SpriteRenderer>();  
    }

    void Update()
    {
        fade_value -= fade_power * Time.deltaTime;
        sr.color = new Color(1,1,1, fade_value);
    }
}
