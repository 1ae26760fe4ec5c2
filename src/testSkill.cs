/*
 * Binds the assigned skill to the t key at start.
 */
using UnityEngine;

public class testSkill : MonoBehaviour
{  

    public skillSet skill;

    void Start() {
      skill.setKeycode("t");
    }

}
