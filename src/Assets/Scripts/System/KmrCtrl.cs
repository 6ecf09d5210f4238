/*
 * Makes a bouncer that launches the player on contact. Each frame it polls ObjCharHit's touch
 * flag, clears it, sets the player's vertical speed through ObjPLSeek, fires the event animation
 * and spawns a sound prefab.
 */
using UnityEngine;

public class KmrCtrl : MonoBehaviour
{
	private static readonly int COUNT_HI_JUMP = 8;
    public GameObject ObjCharHit;
    public GameObject sePuni01;
    private int counterHiJump=0;
    private Animator animator;
    private ObjPLSeek myObjPLSeek;
    private ObjCharHitCtrl scOCH;

	// Start is called before the first frame update
	void Start()
    {
        animator = GetComponent<Animator>();
        myObjPLSeek = GetComponent<ObjPLSeek>();
        scOCH = ObjCharHit.GetComponent<ObjCharHitCtrl>();
    }

    // Update is called once per frame
    void Update()
    {
        if(scOCH.flagHitCH == true)
        {
            scOCH.ClearFlagHitCH();
            counterHiJump++;
            // The counter turns every eighth touch into a high bounce. Touches 1 to 7 give 4, the
            // 8th gives 8 and resets the counter to 0.
            if(COUNT_HI_JUMP == counterHiJump)
            {
                myObjPLSeek.SetPLVelY(8f);
                counterHiJump = 0;
            }
            else
            {
                myObjPLSeek.SetPLVelY(4f);
            }
            animator.SetTrigger(AnmTrg.EvtTrigger);
            Instantiate( sePuni01, this.transform.parent);
        }
    }
}
