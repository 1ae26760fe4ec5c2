/*
 * Instantiates under contentOfSkillTree the skill tree prefab of each class whose ClassName equals
 * the given name; if no class matches, nothing is added.
 */
using UnityEngine;

public class classController : MonoBehaviour
{
    public classStruct[] classes;
    public GameObject contentOfSkillTree;
    public playerSetup Player;

    public void setContentOfSkillTree(string _className){
        foreach(classStruct newClass in classes){
            if(newClass.ClassName == _className){
                Instantiate(newClass.skilltree,contentOfSkillTree.transform);
            }
        }
    }
}
