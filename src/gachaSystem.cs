/*
 * Runs a gacha screen on the player object. Each draw rolls a rarity, picks a random skill of that
 * rarity from skillListMaster, and hands it to uiPlayer unless checkDuplicateSkill reports it. A
 * draw first calls playVideo, which clears the result list and shows the video; waitForVideoPlayer
 * closes it after 6.3 seconds. closeVideo then spawns one result card per stored skill, 0.2
 * seconds apart. Two pity counters rise by one per draw and are shown as text and sliders.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using TMPro;

public class gachaSystem : MonoBehaviour
{
    public int cost_per_random = 500;
    /// <summary>
    /// Counts draws since the last Legendary; it resets at maxLegendPoint or when a Legendary is
    /// rolled.
    /// </summary>
    public int currentLegendPoint = 0;
    public int currentLuxPoint = 0;
    public int maxLegendPoint = 200;
    public int maxLuxPoint = 500;

    public TextMeshProUGUI legendPointText;
    public TextMeshProUGUI luxPointText;
    public Slider legendPointSlider;
    public Slider luxPointSlider;
    public VideoPlayer VideoPlayerControl;
    public RawImage VideoBG;
    public GameObject mainFrame;
    public GameObject gachaFrame;
    public Animation flash_aniamtion_bg_anim;
    public GameObject skill_give_prefab;
    public Transform gachaResultFrame;
    /// <summary>
    /// Skill ids drawn since the last playVideo; random_by_type fills it, and it is emptied after
    /// the cards are spawned.
    /// </summary>
    private List<int> gachaResultRandomContainer = new List<int>();
    public AudioSource sound_effect_open;


    public void openGachaBoard(){
        GetComponent<uiPlayer>().OpenGachaBoard();
        // Locks player movement while the board is open.
        GetComponent<movement>().setCanMove(false);

    }
    public void CloseGachaBoard(){
        GetComponent<uiPlayer>().CloseGachaBoard();
        GetComponent<movement>().setCanMove(true);

    }

    public void random_x1(){
        
        playVideo();
        random();
    }

    /// <summary>
    /// All ten draws run in the same frame after playVideo has cleared the list, so up to ten cards
    /// are shown.
    /// </summary>
    public void random_x10(){
        playVideo();
        for(int i=0;i<10;i++){
        random();
        }
    }

    public void random(){
        currentLegendPoint++;
        currentLuxPoint++;
        
        // At maxLegendPoint (200 by default) the counter resets and a message is logged; the
        // rarity is still taken from the roll below.
        if(currentLegendPoint>=maxLegendPoint){
            print("you guaranteen <color='yellow'>Legendary</color>");
            currentLegendPoint = 0;
        }

        if(currentLuxPoint>=maxLuxPoint){
            print("you guaranteen <color='green'>Luxurious</color>");
            currentLuxPoint = 0;
        }

        // Rolls 0 to 999 with these bands: 0 Mythical (1 in 1000), 1–12 Luxurious (12), 13–25
        // Legendary (13), 26–50 Epic (25), 51–300 Rare (250), 301–999 Common (699). For example, a
        // roll of 40 gives Epic.
        int randomNumber = Random.Range(0,1000);
        if(randomNumber==0){
          
           random_by_type("Mythical");
           print("you got <color='red'>Mythical</color>");
            
        }else if(randomNumber <=12){
          
          random_by_type("Luxurious");
          print("you got <color='green'>Luxurious</color>");
          // Rolling this rarity resets its pity counter.
          currentLuxPoint = 0;
          

        }else if(randomNumber>12 && randomNumber<=25){
          
          random_by_type("Legendary");
          print("you got <color='yellow'>Legendary</color>");
          currentLegendPoint = 0;

        }else if(randomNumber>25 && randomNumber<=50){
            
           random_by_type("Epic");
           print("you got <color='purple'>Epic</color>");

        }else if(randomNumber>50 && randomNumber<=300){
            
           random_by_type("Rare");
           print("you got <color='blue'>Rare</color>");
          

        }else if(randomNumber>300 && randomNumber<=1000){
          
          random_by_type("Common");
          print("you got <color='white'>Common</color>");

        }

        // Refreshes the text and sliders after each draw, so a x10 pull updates them ten times in
        // one frame.
        updateUIGachaBoard();
        
    }

    public void random_by_type(string type){
        // The rarity enum name must match type exactly; with no matching skill the list is empty
        // and indexing it throws.
        List<int> tempListSkill = new List<int>();
        skillListMaster skillMaster = FindObjectOfType<skillListMaster>();
        foreach(skillinfoStruct skillStruct in skillMaster.skillList){
            if(skillStruct.skill_rarity.ToString() == type){
                tempListSkill.Add(skillStruct.skill_id);
            }
        }

        // Integer Range excludes the maximum, so the index runs from 0 to Count-1.
        int randomNumber = Random.Range(0,tempListSkill.Count);
        gachaResultRandomContainer.Add(tempListSkill[randomNumber]);
        // The id is recorded for the result cards even when the player already owns the skill.
        giveSkillToPlayer(tempListSkill[randomNumber]);
       
    }

    public void giveSkillToPlayer(int skill_id){
        uiPlayer uiPlayerScript = GetComponent<uiPlayer>();
        
        if(uiPlayerScript.checkDuplicateSkill(skill_id) == true){
        }else{
            uiPlayerScript.createSkillListButton(skill_id);
        }
    }

    public void spawn_skill_give(){
        
        StartCoroutine(spawn_skill_give_wait());
        
    }

    

    public void playVideo(){
        GetComponent<sound_effect>().play_button_click_sound();
        // Clears the previous results before new draws are added.
        gachaResultRandomContainer.Clear();
        VideoBG.gameObject.SetActive(true);
        VideoPlayerControl.Play();
        mainFrame.SetActive(false);
        gachaFrame.SetActive(true);
        // A fixed 6.3 second wait that is not tied to the clip length.
        StartCoroutine(waitForVideoPlayer());
    }

    public void closeVideo(){
        // Keeps mainFrame hidden; openMainFrame brings it back.
        mainFrame.SetActive(false);
        VideoBG.gameObject.SetActive(false);
        VideoPlayerControl.Stop();
        flash_aniamtion_bg_anim.Play();
        sound_effect_open.Play();
        spawn_skill_give();

    }

    public void openMainFrame(){
        GetComponent<sound_effect>().play_button_click_sound();
        gachaFrame.SetActive(false);
        mainFrame.SetActive(true);
        mainFrame.GetComponent<Animation>().Play();
        // Removes the result cards left from the previous session.
        foreach(Transform obj in gachaResultFrame.transform){
            Destroy(obj.gameObject);
        }
    }

    public void updateUIGachaBoard(){
        legendPointText.text = currentLegendPoint.ToString() + " / " + maxLegendPoint.ToString();
        luxPointText.text = currentLuxPoint.ToString() + " / " + maxLuxPoint.ToString();
        // The cast to float keeps the ratio fractional: 50 of 200 gives 0.25 rather than 0.
        legendPointSlider.value = (float)currentLegendPoint / maxLegendPoint;
        luxPointSlider.value = (float)currentLuxPoint / maxLuxPoint;

    }

    IEnumerator waitForVideoPlayer(){
        
        yield return new WaitForSeconds(6.3f);
        closeVideo();
        
    }

    IEnumerator spawn_skill_give_wait(){
        // Spawns one card per drawn id; the list is cleared only after the last card.
        foreach(int i in gachaResultRandomContainer){
        GameObject clone = Instantiate(skill_give_prefab,gachaResultFrame);
        clone.GetComponent<skill_give>().applySkill_give(i);
        yield return new WaitForSeconds(0.2f);
        }
        gachaResultRandomContainer.Clear();
    }


}
