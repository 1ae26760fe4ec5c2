/*
 * Opens and closes two info panels, one for classes and one for races, from UI events that pass an
 * index. Both panels read the same contents and sprites arrays, so one index picks the text and
 * the icon at matching positions.
 */
using UnityEngine;
using TMPro;           //To access the TMP namespace in order to use TMP features.
using UnityEngine.UI;

public class onMouseOver : MonoBehaviour
{
   public GameObject classBoard;
   public GameObject raceBoard;
   public string[]contents;
   public Sprite[]sprites;

   
   public void CancelClassBoard(){
      classBoard.SetActive(false);
   }

   public void CancelRaceBoard(){
      raceBoard.SetActive(false);
   }

   public void ShowClassBoard(int index){
      classBoard.SetActive(true);
      // The panel needs direct children named content and icon, since Transform.Find returns null
      // when no child has that name.
      classBoard.transform.Find("content").GetComponent<TextMeshProUGUI>().text = contents[index];
      classBoard.transform.Find("icon").GetComponent<Image>().sprite = sprites[index];


   }

   public void ShowRaceBoard(int index){
      raceBoard.SetActive(true);
      raceBoard.transform.Find("content").GetComponent<TextMeshProUGUI>().text = contents[index];
      raceBoard.transform.Find("icon").GetComponent<Image>().sprite = sprites[index];


   }
}
