/*
 * Handles the class or race picker buttons. The clicked button's GameObject name is stored on
 * roomManager as the class name when isClass is set, and as the race name otherwise. That button
 * turns white and the others grey.
 */
using UnityEngine;
using UnityEngine.UI;

public class classSelect : MonoBehaviour
{
    public bool isClass;
    public Button[] buttons;
    public roomManager _roomManager;

    public void classSetOnClickButton(int index){
        if(isClass){
            _roomManager._className = buttons[index].gameObject.name;
        }else{
            _roomManager._raceName = buttons[index].gameObject.name;
        }
        selectButtonHighlight(index);
    }

    private void selectButtonHighlight(int index){
        foreach(Button button in buttons){
            button.GetComponent<Image>().color = new Color(0.3f,0.3f,0.3f);
        }
        buttons[index].GetComponent<Image>().color = new Color(1,1,1);
    }
}
