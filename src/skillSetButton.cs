/*
 * Shows one skill-bar slot: the skill's icon, and a cooldown overlay that counts down and shrinks,
 * then releases the skill.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class skillSetButton : MonoBehaviour
{
  public Image image;
  public Image cooldownBoard;
  public TextMeshProUGUI cooldownText;

  public void applyImageSkill(Sprite _icon){
    image.enabled = true;
    image.sprite = _icon;
  }

  public void clearImageSkill(){
    image.enabled = false;
  }

  public void makeCooldown(float time, skillSet _thatSkill){
    cooldownBoard.gameObject.SetActive(true);

    StartCoroutine(waitOfCooldown(time, _thatSkill));
  }

    /// <summary>
    /// Steps once a frame by deltaTime. With 5 s, after 2.5 s the text reads 2.5 and the fill is
    /// 0.5. At the end it hides the overlay and clears the skill's isCooldown flag.
    /// </summary>
    IEnumerator waitOfCooldown(float timeCooldown, skillSet _thatSkill){
        float firstValueofTimeCooldown = timeCooldown;
        while (timeCooldown > 0)
        {
            timeCooldown -= Time.deltaTime;
            cooldownText.text = timeCooldown.ToString("F1");
            cooldownBoard.fillAmount = timeCooldown / firstValueofTimeCooldown;
            yield return new WaitForSeconds(0f);
        }
        cooldownBoard.gameObject.SetActive(false);
        _thatSkill.isCooldown = false;
    }
    
}
