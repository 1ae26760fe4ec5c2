/*
 * Drives a 2D enemy that wanders near where it spawned, chases and hits a Player-tagged object
 * inside detectionRange, and is removed after a death animation. Start copies stats from the
 * EnemyData asset and starts a coroutine that picks a new wander target every 7 seconds. Update
 * runs Swarm each frame, which switches between wandering, chasing and walking home. takeDamage
 * lowers hp, flashes the sprite, shows a number and calls Die once. Die sets isDead, which every
 * movement and attack branch checks, then raises OnDeath just before the object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    /// <summary>
    /// Stats asset read in Start; its values overwrite the serialized damage and speed below.
    /// </summary>
    [SerializeField]
    private EnemyData data;
  
    [SerializeField]
    private int damage = 5;

    [SerializeField]
    private float speed = 5f;
    GameObject player;
    Animator anim;
    /// <summary>
    /// AttackWithDelay clears this for attackDelay seconds, so at most one hit lands per delay.
    /// </summary>
    bool canAttack = true;
    public float detectionRange = 4f;
    public float attackDelay = 3f;
    float hp;
    float maxHp;
    /// <summary>
    /// Position at Start; the enemy walks back here once the player is out of range.
    /// </summary>
    Vector3 spawnPoint;
    /// <summary>
    /// Also acts as the flag for drawing the health bar: it is created while chasing, cleared when
    /// not chasing, and checked in OnGUI.
    /// </summary>
    Texture2D redTexture;
    /// <summary>
    /// True only while idling near spawn; it is set when the enemy reaches spawnPoint exactly and
    /// cleared when the player comes in range.
    /// </summary>
    public bool ranWalk = false;
    public bool isDead = false;
    Vector3 randomDestination;
    /// <summary>
    /// Raised with this GameObject right before it is destroyed.
    /// </summary>
    public event System.Action<GameObject> OnDeath;

    void Start()
    {
        anim = GetComponent<Animator>();
        // If nothing is tagged Player yet, player stays null and Swarm searches with an overlap
        // circle each frame instead.
        player = GameObject.FindGameObjectWithTag("Player");
        spawnPoint = transform.position;
        // Must run before OnGUI divides by maxHp.
        SetEnemyData();
        // UpdateRandomDestination sets an Animator bool, so anim has to be fetched first.
        UpdateRandomDestination();
        StartCoroutine(UpdateRandomDestinationWithDelay(7f));
    }

    void Update()
    {
        Swarm();
    }

    void SetEnemyData()
    {
        hp = data.HP;
        maxHp = data.HP;
        damage = data.Damage;
        speed = data.Speed;
    }

    void Swarm()
    {
       if(ranWalk == true){
            // While wandering, the enemy drifts at a fixed 1 unit per second rather than at speed.
            float distanceToSpawn = Vector2.Distance(transform.position, spawnPoint);
            // Beyond 2 units from spawn, the target is re-rolled every frame around the current
            // position, so no single target is followed for long.
            if (distanceToSpawn > 2f&&isDead==false)
            {
                transform.position = Vector2.MoveTowards(transform.position, randomDestination, 1f * Time.deltaTime);
                UpdateRandomDestination();
            }
            else
            {
                if(isDead==false){
                transform.position = Vector2.MoveTowards(transform.position, randomDestination, 1f * Time.deltaTime);
            }
              
                }
           }
           
        // Exact Vector3 equality, which is true only once MoveTowards lands exactly on the point.
        if(transform.position == randomDestination)
        {
        anim.SetBool("isRun", false);
        }

        if (player == null)
        {
            // The radius search runs only while no player is known.
            Collider2D[] detectedPlayers = Physics2D.OverlapCircleAll(transform.position, detectionRange);
            foreach (Collider2D col in detectedPlayers)
            {
                if (col.CompareTag("Player"))
                {
                    player = col.gameObject;
                    break;
                }
            }
        }
        else
        {
            float distanceToPlayer = Vector2.Distance(transform.position, player.transform.position);

            // Inside range (for example 3.9 < 4) the enemy chases at speed and leaves wander mode.
            if (distanceToPlayer < detectionRange&&isDead==false)
            {
                ranWalk = false;
                transform.position = Vector2.MoveTowards(transform.position, player.transform.position, speed * Time.deltaTime);
               if(transform.position == player.transform.position)
                {
                   anim.SetBool("isRun", false);
                }else{
                       anim.SetBool("isRun", true);
                }
                
                // โหลดรูป texture สีแดง
                if(redTexture == null){
                    redTexture = new Texture2D(1, 1);
                    redTexture.SetPixel(0, 0, new Color(1f, 0f, 0f, 0.5f));
                    redTexture.Apply();
                }

                // An attack needs a distance under 1 unit and the cooldown flag; the coroutine
                // clears the flag at once.
                if (canAttack && distanceToPlayer < 1f)
                {
                    StartCoroutine(AttackWithDelay());
                }
            }
            else
            {
               if(isDead ==false){
                 if(ranWalk == false){
                // Walks back at full speed, re-rolling the wander target so it centres on the
                // current spot once home.
                transform.position = Vector2.MoveTowards(transform.position, spawnPoint, speed * Time.deltaTime);
                    UpdateRandomDestination();
                 }   
                // Reaching spawnPoint exactly switches to wandering, which the first branch of
                // Swarm then handles.
                if(transform.position == spawnPoint){
                    ranWalk = true;
                }
                
                // Hides the health bar whenever the enemy is not chasing.
                redTexture = null;
               }
               
            }
        }
    }

    /// <summary>
    /// Endless loop that ends only when the object is destroyed or deactivated.
    /// </summary>
    IEnumerator UpdateRandomDestinationWithDelay(float delay)
    {
        while (true)
        {
            yield return new WaitForSeconds(delay);
            UpdateRandomDestination();
        }
    }

    void UpdateRandomDestination()
    {
        // The new target lies within 1 unit of the current position on each axis, with z forced to
        // 0; the run animation is switched on as well.
        float randomX = Random.Range(transform.position.x - 1f, transform.position.x + 1f);
        float randomY = Random.Range(transform.position.y - 1f, transform.position.y + 1f);
        randomDestination = new Vector3(randomX, randomY, 0);
        anim.SetBool("isRun", true);

    }

    /// <summary>
    /// Hits once, then blocks further attacks for attackDelay seconds (3 by default).
    /// </summary>
    IEnumerator AttackWithDelay()
    {
        canAttack = false;
        AttackPlayer();
        yield return new WaitForSeconds(attackDelay);
        canAttack = true;
    }

    void AttackPlayer()
    {
        // Uses the cached player; the isDead check stops a dying enemy from landing a hit.
        playerStat playerStats = player.GetComponent<playerStat>();
        if (playerStats != null&&isDead == false)
        {
            playerStats.takeDamage(damage);
        }
    }

    void OnGUI()
    {
        if (redTexture != null)
        {
            Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
            // The bar is 80 by 10 pixels, centred on the enemy and 50 pixels above it. Screen y is
            // flipped because GUI coordinates start at the top left. For example, hp 30 of 100
            // gives a red fill 24 pixels wide.
            int x = (int)screenPos.x - 40;
            int y = Screen.height - (int)screenPos.y - 50;
            float barWidth = 80f;
            float barHeight = 10f;
            float currentHPWidth = barWidth * (hp / maxHp);
            GUI.Box(new Rect(x, y, barWidth, barHeight), "");
            GUI.DrawTexture(new Rect(x, y, currentHPWidth, barHeight), redTexture);
        }
    }

    /// <summary>
    /// Tints the sprite for 0.15 seconds, then sets it back to white.
    /// </summary>
    IEnumerator enemyUiDamage(Color color){
        GetComponent<SpriteRenderer>().color = color;
        yield return new WaitForSeconds(0.15f);
        GetComponent<SpriteRenderer>().color = Color.white;
    }


    public void takeDamage(float amount)
    {
        StartCoroutine(enemyUiDamage(Color.red));
        
        // No lower limit, so hp can go below zero.
        hp -= amount;

        // The isDead guard keeps further hits during the death animation from calling Die again.
        if (hp <= 0&&isDead==false)
        {
            Die();
        }
        showDamageText _showDamageText = GetComponent<showDamageText>();
        // A damage-number component is added on the first hit if it is missing, but never to a
        // dead enemy.
        if (_showDamageText == null&&isDead ==false)
        {
            _showDamageText = gameObject.AddComponent<showDamageText>();
        }
        if (_showDamageText != null)
        {
         _showDamageText.activate_showing(amount);
        }
    }

    void Die()
    {
        isDead = true;
        anim.SetBool("isDead", true);
        // The delay is the length of the state layer 0 is in at this moment, less 0.2 seconds; a
        // 1.0 second clip gives 0.8.
        float deathAnimationLength = anim.GetCurrentAnimatorStateInfo(0).length-0.2f;
        print("deathAnimationLength" + deathAnimationLength.ToString());
        StartCoroutine(DestroyAfterAnimation(deathAnimationLength));
        
    }

    private IEnumerator DestroyAfterAnimation(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Listeners receive the object while it still exists.
        OnDeath?.Invoke(gameObject);
        Destroy(gameObject);
     }
}
