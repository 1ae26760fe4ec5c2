/*
 * Moves the local player with a Rigidbody2D from the Horizontal and Vertical axes, only on the
 * client that owns the PhotonView and not while playerSetup reports typing. Speed is recomputed
 * each frame from playerStat's apply_speed. setCanMove, called by the gacha board, stops movement
 * by zeroing speed and velocity.
 */
using UnityEngine;
using Photon.Pun;

public class movement : MonoBehaviour
{
    Rigidbody2D rb;
    PhotonView pv;
    /// <summary>
    /// The speed formula is apply_speed / 20 * speedMulti, so apply_speed 100 with the default 4
    /// gives 20 units per second.
    /// </summary>
    private float speedMulti = 4;
    public float speed;
    public Animator animator;
    public playerStat PlayerStat;
    bool canMove = true;


    void Start()
    {
         rb = GetComponent<Rigidbody2D>();
         pv = GetComponent<PhotonView>();
         if(pv.IsMine){
            GetComponent<movement>().enabled = true;
            
         }
    }

    void Update()
    {
        if(canMove == true){
            // Recomputed every frame, so stat changes take effect at once.
            speed = PlayerStat.apply_speed/20f*speedMulti;
        }else{
            speed = 0;
        }

        
        if(pv.IsMine && GetComponent<playerSetup>().ifTyping()==false ){
            

            move();
        }else if(pv.IsMine){
            // Typing stops the player where it stands, so it does not slide on.
            rb.velocity = new Vector2(0,0);
            animator.SetFloat("speed",0);
        }
       
    }

    void move(){
        if(canMove == true){
             float MoveX = Input.GetAxisRaw("Horizontal");
            float MoveY = Input.GetAxisRaw("Vertical");
            animator.SetFloat("Horizontal",MoveX);
            animator.SetFloat("Vertical",MoveY);
            // The Animator speed is only ever 1 or 0.
            if(MoveX != 0 || MoveY != 0){
                animator.SetFloat("speed",1);
            }else{
                animator.SetFloat("speed",0);
            }
            // Normalizing keeps diagonals as fast as straight moves: input (1,1) becomes about
            // (0.71,0.71) times speed.
            rb.velocity = new Vector2(MoveX,MoveY).normalized * speed ;
        }else{
            rb.velocity = new Vector2(0,0);
            animator.SetFloat("speed",0);
        }

       

    }

    public void setCanMove(bool _bool){
        canMove = _bool;
    }

    /// <summary>
    /// Replaces the default factor of 4 in the speed formula.
    /// </summary>
    public void setMoveSpeedMulti(float _speedMulti){
        speedMulti = _speedMulti;
    }

   
}
