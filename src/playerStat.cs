/*
 * Holds a player's stats, health, mana, money and experience, and refreshes the HUD every frame.
 * Each effective stat is recomputed every frame as (base + equipment bonus) × race multiplier, so
 * equipment and race code only adjust those parts. Damage arrives by RPC but is applied only on
 * the owner, which then broadcasts its health to every client's world-space bar. Passive health
 * regeneration pauses during battle, while mana keeps regenerating, and one canHeal flag paces
 * both coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using UnityEngine.UI;
using TMPro;

public class playerStat : MonoBehaviour
{
    [Header("Health Setup")]
    public float currenthp = 100;
    public float maxhp = 100;
    public float melee = 5;
    public float magic = 4;
    public float range = 3;
    public float speed = 10;

    public float hp_wear = 0;
    public float melee_wear = 0;
    public float magic_wear = 0;
    public float range_wear = 0;
    public float speed_wear = 0;

    public float multi_hp = 1;
    public float multi_melee = 1;
    public float multi_magic = 1;
    public float multi_range = 1;
    public float multi_speed = 1;

    /// <summary>
    /// These derived values are rewritten by updateStatMulti every frame, so a write from elsewhere
    /// lasts only until the next Update.
    /// </summary>
    public float apply_maxhp = 100;
    public float apply_melee;
    public float apply_magic;
    public float apply_range;
    public float apply_speed;

    public int currentMoney = 1000;

    public int point = 0;
    public int level = 0;
    /// <summary>
    /// exp[level] is the experience needed to leave that level; only exp[0] is taken as given, and
    /// GenerateExp fills the rest.
    /// </summary>
    public float[]exp;
    public float currentExp = 0;

    [Header("UI setting")][SerializeField]private float timeLerp;
    public float damageIncomingChange = 1;

    public Image healthBar;
    public TextMeshProUGUI healthBarText;
    public PhotonView pv;
    public Vector3 player_house_pos;



    [Header("ui for world space player")]
    public Slider slider_hp_worldspace;
    public TextMeshProUGUI hp_text_worldspace;

//isbattle thing


    [SerializeField]bool isBattle = false;


    public float timeWaitBattleEnd;


    public TextMeshProUGUI levelText;
    public Slider expValue;
    public TextMeshProUGUI expText;

    

    public Slider manaValue;
    public TextMeshProUGUI manaText;

    public TextMeshProUGUI moneyValue;

    public TextMeshProUGUI pointText;


    public GameObject showIsBattleBoard;


    //health regen system
    public float healselfWait;
    /// <summary>
    /// This gate is shared by both regeneration coroutines; it is cleared when a mana tick starts
    /// and set again when that tick ends.
    /// </summary>
    bool canHeal = true;

    void Start()
    {   
        GenerateExp();

    }

    void GenerateExp(){
        // Each level needs 10% more than the one before, rounded: with exp[0] = 100 the table runs
        // 100, 110, 121, 133.
        for(int x = 1; x < exp.Length; x++){
            exp[x] = Mathf.Round(exp[x-1]*1.1f);
        }
    }
    // Update is called once per frame
    void Update()
    {
        updateStatMulti();

        updateStatUi();

        if(pv.IsMine){
            updateHealthBar();
            // Sends an RPC every frame so other clients' world-space bars follow this player's
            // health.
            pv.RPC("updateHpText",RpcTarget.All,currenthp,apply_maxhp);
        }

        // healWhenNotBattle has to run before healManaVerySecond in the same frame. The mana
        // method clears canHeal, so in the reverse order health regeneration would never start.
        healWhenNotBattle();
        healManaVerySecond();
    }

    public void updateStatMulti(){
        apply_maxhp = (maxhp+hp_wear) * multi_hp;
        apply_melee = (melee+melee_wear) * multi_melee;
        apply_magic = (magic+magic_wear) * multi_magic;
        apply_range = (range+range_wear) * multi_range;
        apply_speed = (speed+speed_wear) * multi_speed;
    }

    void updateHealthBar(){
        healthBarText.text = currenthp.ToString("0.0") + "/" + apply_maxhp.ToString("0.0");

        float percentHp = currenthp/apply_maxhp;
        // Green and blue follow the health fraction up to 0.73, so the bar keeps one colour above
        // 73% health and turns redder below it; at 25% health it becomes (0.73, 0.25, 0.25).
        float healthColorChange = Mathf.Clamp(percentHp,0,0.73f);
        healthBar.color = new Color(0.73f,healthColorChange,healthColorChange);

        // Lerp covers a share of the remaining gap each frame, so the fill eases toward the target
        // instead of jumping.
        healthBar.fillAmount = Mathf.Lerp(healthBar.fillAmount,percentHp,timeLerp*Time.deltaTime);
    }

    [PunRPC]
    public void takeDamage(float dmg){
        // The RPC may reach every copy, but only the owner changes health; other clients learn the
        // new value through updateHpText.
        if(!pv.IsMine)return;
        //make take damage effect appear
        
        

        float amountDamageIncoming = dmg*damageIncomingChange;

        currenthp -= amountDamageIncoming;

        GetComponent<showDamageText>().activate_showing(amountDamageIncoming);

        // The coroutine was started by name, so stopping it by name and restarting it resets the
        // battle timer, and timeWaitBattleEnd counts from the latest hit.
        StopCoroutine("StartBattleEndWait");
        StartCoroutine("StartBattleEndWait");
    }

    [PunRPC]
    public void updateHpText(float _currentHp, float _apply_maxhp){
        hp_text_worldspace.text = _currentHp.ToString("0.0") + "/" + _apply_maxhp.ToString("0.0");
        slider_hp_worldspace.value = _currentHp/_apply_maxhp;
    }

    public void updateStatUi(){
        moneyValue.text = "Coin : " + currentMoney;

        //update uimana
        manaText.text = currentMana.ToString("F1") + " / " + manaMax.ToString("F1");
        //update Exp text
        if(level < 100){
            expText.text = currentExp.ToString() + " / " + exp[level].ToString();
        }else{
            expText.text = "Reached max level";
            // At level 100 or above, the counter is pinned to the requirement so the bar reads
            // full.
            currentExp = exp[level];
        }


        //update level ttext
        levelText.text = "Lv : " + level.ToString();

        //update point text
        pointText.text = "Point : " + point.ToString();


        //update exp slider
        float percentExp = currentExp/exp[level];
        expValue.value = Mathf.Lerp(expValue.value,percentExp,timeLerp*Time.deltaTime);
        
        //update mana slider
        float percentMana = currentMana/manaMax;
        manaValue.value = Mathf.Lerp(manaValue.value,percentMana,timeLerp*Time.deltaTime);
    }


    public void addExp(float _exp){
        
        if(level < 100){
            currentExp += _exp;

            // Overflow carries across levels. With exp = {100, 110, 121…}, starting at 0 and
            // gaining 250 passes level 0 (250−100=150) and level 1 (150−110=40), ending at level 2
            // with 40 exp and two new points. Reaching a requirement exactly does not level up,
            // because the test is strictly greater.
            while(currentExp > exp[level]){
                point++;
                level++;
                currentExp -= exp[level-1];

            }
        }
        
        
    }


    public void reducePoint(int _howmuch){
        point -= _howmuch;
    }


    public void increaseCurrentHp(float _amout){
        if(currenthp < apply_maxhp){
            currenthp += _amout;
            if(currenthp > apply_maxhp){
                currenthp = apply_maxhp;
            }
        }

    }


    public float currentMana;
    public float manaMax;
    
    public void increaseCurrentMana(float _amout){
        if(currentMana < manaMax){
            currentMana += _amout;
            if(currentMana > manaMax){
                currentMana = manaMax;
            }
        }
    }

    public void decreaseCurrentMana(float _amout){
        
        currentMana -= _amout;
        // Mana is floored at 0 here; skillSet.checkPlayerManaIsEnough is the check for whether a
        // cost can be paid.
        if(currentMana < 0){
            currentMana = 0;
            
        }
    }
    

    public void upStat( float _hp, float _melee,float _magic,float _range,float _speed,float _mana){
        maxhp += _hp;
        melee += _melee;
        magic += _magic;
        range += _range;
        speed += _speed;

        manaMax += _mana;
    }



    //healing system
    void healWhenNotBattle(){
        if(isBattle)return;

        if(canHeal){
            StartCoroutine(healingWaiting());

        }
    }

    void healManaVerySecond(){
        if(canHeal){
            StartCoroutine(healingManaWaiting());
            canHeal = false;
        }
    }

    //player equipment system
    
    public int currentLegendPoint;
    public int currentLuxPoint;
    public int maxLegendPoint;
    public int maxLuxPoint;

    
    public void WearingSlot(int item_id){

        // Looks the item up by id in the scene's itemListMaster and adds its bonuses to the
        // equipment totals; an id with no match changes nothing.
        itemListMaster itemListMasterScript = FindObjectOfType<itemListMaster>();
        foreach(itemStruct _item in itemListMasterScript.itemList){
            if(_item.item_id == item_id){

            



                hp_wear += _item.hp_increase;
                melee_wear += _item.melee_increase;
                magic_wear += _item.magic_increase;
                range_wear += _item.range_increase;
                speed_wear += _item.speed_increase;

                updateStatMulti();

                break;
            }
        }
        

    }

    public void UnwearingSlot(int item_id){

        itemListMaster itemListMasterScript = FindObjectOfType<itemListMaster>();
        foreach(itemStruct _item in itemListMasterScript.itemList){
            if(_item.item_id == item_id){

                hp_wear -= _item.hp_increase;
                melee_wear -= _item.melee_increase;
                magic_wear -= _item.magic_increase;
                range_wear -= _item.range_increase;
                speed_wear -= _item.speed_increase;

                updateStatMulti();

                //adjust current hp
                if(currenthp > apply_maxhp)currenthp = apply_maxhp;
                break;
            }
        }
    }

    public void changeMoney(int amount){
        currentMoney += amount;
    }

    public void setPlayerHousePos(Vector3 pos){
        player_house_pos = pos;
    }





    //WAIT WHEN NOT BATTLE

    IEnumerator healingWaiting(){
        // Each tick restores 1.5% of maximum health after healselfWait seconds, for example 1.5 hp
        // at a maximum of 100.
        yield return new WaitForSeconds(healselfWait);
        //start to heal when wait

        float amountOfHeal = apply_maxhp * 0.015f;
        increaseCurrentHp(amountOfHeal);
    }

    IEnumerator healingManaWaiting(){
        yield return new WaitForSeconds(healselfWait);
        //start to heal when wait

        float amountOfHeal = manaMax * 0.03f;
        // Mana gets 3% of manaMax per tick, and setting canHeal again afterwards lets the next
        // pair of ticks start.
        increaseCurrentMana(amountOfHeal);

        canHeal = true;
    }

    //WAIT UNTIL BATTLE 
    IEnumerator StartBattleEndWait(){
        // isBattle stays true for timeWaitBattleEnd seconds after the last hit, and while it is
        // true, health regeneration is held off.
        isBattle = true;

        showIsBattleBoard.SetActive(true);

        yield return new WaitForSeconds(timeWaitBattleEnd);
        isBattle = false;
        showIsBattleBoard.SetActive(false);
        print("finished battle end");
    }

}
