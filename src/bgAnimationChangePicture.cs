/*
 * Steps a SpriteRenderer through bgWalls, one sprite per changePicture call, wrapping to the first
 * after the last.
 */
using UnityEngine;

public class bgAnimationChangePicture : MonoBehaviour
{
    public Sprite[] bgWalls;
    private int current_index = 0;
    private SpriteRenderer sr;
    private void Start() {
        sr = GetComponent<SpriteRenderer>();    
    }
    public void changePicture(){
        current_index++;
        if(current_index > (bgWalls.Length - 1)){
            current_index = 0;
        }

        sr.sprite = bgWalls[current_index];
    }
}
