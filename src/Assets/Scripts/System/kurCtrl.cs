/*
 * Runs an object that slides away when the player touches it. It moves at ±1 for 2 s, tilted ±45°,
 * then stops, straightens, fires EndTrigger and waits 5 s. After the wait, if it has strayed past
 * ±5 or more than 2 units from its start, it slides back toward the middle.
 */
using UnityEngine;

public class kurCtrl : MonoBehaviour
{
    private static readonly float TIME_MOVE = 2f;
    private static readonly float TIME_RTB = 5f;
    private static readonly float VEL_MOVE = 1f;

    private Rigidbody2D rigid2D;
    private Animator animator;
    private ObjPLSeek myObjPLSeek;
    Vector2 posInit;

    private float timerMove=0f;
    private float timerRTB=0f;
    // Start is called before the first frame update
    void Start()
    {
        rigid2D         = GetComponent<Rigidbody2D>();
        animator        = GetComponent<Animator>();
        myObjPLSeek     = GetComponent<ObjPLSeek>();
        posInit = new Vector2(this.transform.position.x, this.transform.position.y); 
    }

    // Update is called once per frame
    void Update()
    {
        if(timerMove > 0)
        {
            timerMove -= Time.deltaTime;
            if(timerMove <= 0)
            {
                animator.SetTrigger(AnmTrg.EndTrigger);
                rigid2D.velocity = Vector2.zero;    // 速度０
                this.transform.rotation = Quaternion.Euler(0f, 0f, 0f);  // 元の角度に
                timerRTB = TIME_RTB;
            }
            // While moving, the early return freezes the return-wait timer.
            return;
        }

        if(timerRTB > 0)
        {
            timerRTB -= Time.deltaTime;
            if(timerRTB <= 0)
            {
                // For example, starting at x 1 and ending at 3.5 gives 3.5 > 3, so it slides left
                // for 2 s at 1 unit/s. If it is within both limits, it stays put.
                if(this.transform.position.x > 5f || this.transform.position.x > posInit.x + 2){
                    SetMove(-VEL_MOVE, TIME_MOVE);
                }
                else if(this.transform.position.x < -5f || this.transform.position.x < posInit.x - 2){
                    SetMove( VEL_MOVE, TIME_MOVE);
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other) {
        // Touches during a slide are ignored.
        if( (timerMove <= 0) && (other.tag == NameTag.Player ))  // 移動中でない
        {
            float setVel = VEL_MOVE;
            // It slides away from the player unless it is already past the edge on that side. With
            // the player on the left it moves right, unless x > 5. With the player on the right or
            // level it moves left, unless x <= -5.
            if(myObjPLSeek.GetPLPos().x < this.transform.position.x)
            {
                if(this.transform.position.x > 5f)
                {
                    setVel = -setVel;
                }
            }else if(this.transform.position.x > -5f)
            {
                    setVel = -setVel;                
            }
            SetMove(setVel, TIME_MOVE);
        }
    }

    void SetMove(float vel, float time)
    {
        animator.SetTrigger(AnmTrg.EvtTrigger);
        rigid2D.velocity = new Vector2( vel, 0 );    // 速度付ける
        timerMove = time;
        // A velocity of 1 gives -45° and -1 gives +45°, so the tilt follows the direction of
        // travel.
        this.transform.rotation = Quaternion.Euler(0f, 0f, vel * -45f);  // 向き変える
    }
}
