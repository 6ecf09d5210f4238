/*
 * Breakable object that reacts once to a collider tagged Efc, FH, Player or Enemy. It starts the
 * damage animation, spawns debris and a damage sound under its parent, and destroys itself once
 * TIME_ANM_DMG has run out so the animation can play. When the hitter is the effect named
 * czh01Efc, that effect is also asked to place its hit sound under this object's parent.
 */
using UnityEngine;

public class bln01Ctrl : MonoBehaviour
{
    private static readonly float TIME_ANM_DMG = 0.217f;

    // memberVal
    public GameObject goEfcDnf;
    public GameObject seBlnDmg;

    // Member
    private float timerDel = TIME_ANM_DMG;

    private Animator    animator;
    private bool        flagDel;

    //-------------------------------------------------
    // 初期化
    //-------------------------------------------------
    void Start()
    {
        // get
        animator = GetComponent<Animator>();
    }

    //-------------------------------------------------
    // update
    //-------------------------------------------------
    void Update()
    {
        // check
        if (flagDel)
        {
            // check
            timerDel -= Time.deltaTime;
            // The countdown starts only after the hit. At 60 fps, 0.217 s takes about 14 frames to
            // drop below zero.
            if (timerDel < 0f)
            {
                DestroyImmediate(gameObject);
            }
        }
    }

    //-------------------------------------------------
    // トリガー
    //-------------------------------------------------
    void OnTriggerEnter2D(Collider2D other)
    {
        // flagDel makes the reaction one-shot, so colliders entering during the countdown spawn
        // nothing more.
        if (!flagDel && (other.tag == NameTag.Efc || other.tag == NameTag.FH || other.tag == NameTag.Player || other.tag == NameTag.Enemy))
        {
            flagDel = true;
            animator.SetTrigger(AnmTrg.DmgTrigger);

            // efc DEBRIS
            GameObject goEfc = Instantiate(goEfcDnf, transform.parent);
            goEfc.GetComponent<EfcDnfProc>().Init(transform.position);

            if (other.tag == NameTag.Efc)
            {
                ObjEfc objEfc = other.gameObject.GetComponent<ObjEfc>();

                if (objEfc != null)
                {
                    if (objEfc.GetName() == "czh01Efc")
                    {
                        objEfc.SetHitSE(transform.parent);
                    }
                }
            }

            // SE
            Instantiate(seBlnDmg, transform.parent);
        }
    }
}
