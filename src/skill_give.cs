/*
 * Fills a skill reward card from skillListMaster by id. It sets the icon, name and rarity text,
 * and tints the name and rarity by rarity.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class skill_give : MonoBehaviour
{
    public Image skill_icon;
    public TextMeshProUGUI skill_name;
    public TextMeshProUGUI skill_rare;

    public void applySkill_give(int skill_id){
        skillListMaster  skillM = FindObjectOfType<skillListMaster>();
        // Every entry is checked, so if several share the id, the last one sets the card. With no
        // match, the card is left unchanged.
        foreach(skillinfoStruct s in skillM.skillList){
            if(s.skill_id == skill_id){
                skill_icon.sprite = s.icon;
                skill_name.text = s.skillName;
                skill_rare.text = s.skill_rarity.ToString();
                Color c;
                if(s.skill_rarity.Equals(skillinfoStruct.skill_rarities.Rare)){
                    c = new Color(0, 0.6289654f, 1);
                }else if(s.skill_rarity.Equals(skillinfoStruct.skill_rarities.Epic)){
                    c = new Color(0.743279f, 0.25f, 1);
                }else if(s.skill_rarity.Equals(skillinfoStruct.skill_rarities.Legendary)){
                    c = new Color(1, 0.9780377f, 0);
                }else if(s.skill_rarity.Equals(skillinfoStruct.skill_rarities.Luxurious)){
                    c = new Color(0.1151781f, 1, 0);
                }else if(s.skill_rarity.Equals(skillinfoStruct.skill_rarities.Mythical)){
                    c = new Color(1, 0, 0.2766871f);
                }else{
                    // Rarities not named above fall back to white.
                    c = new Color(1,1,1);
                }
                // Name and rarity text share one colour, so the card reads as a single tier.
                skill_name.color = c;
                skill_rare.color = c;
            }
        }
    }

}
