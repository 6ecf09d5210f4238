/*
 * Jump and multi-jump handling for a character, driven once per frame through WorkJmp with the
 * jump key state. It returns a state for the caller. Init takes jump velocities: entry 0 is the
 * ground jump, and later entries serve air jumps. The HitJumpProc on goHitJump reports ground
 * contact, fall hits and whether an air jump is allowed. States run G on the ground, takeOff on
 * leaving, A in the air, WJump on an air jump and landing on touchdown, which also resets the
 * air-jump counter and shows the shadow.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjWJmp : MonoBehaviour
{
    //***********************************************************
    //* GameObject:LL,HH、Boss、雑魚type0に貼り付けによる使用
    //* 重力により上下に移動する
    //***********************************************************
  
    //public member
    public enum eState { UN, G, A, takeOff, landing, WJump};
    public eState State {get; private set; }
    public bool flagAir { get; private set; }

    //memberVal
    public GameObject goHitJump;
    public GameObject goSdw;

    //member
    private Rigidbody2D   rigid2D;
    private Animator      animator;
    private HitJumpProc   hitJumpProc;
    private bool          flagInit;
    private List<float> jumpForces;
    private int           countAirJump;
    private int           counterAirJump;

    //-----------------------------------------
    // 初期化
    //-----------------------------------------
    public void Init(List<float> _jumpForces)
    {
        // Keeps its own copy of the list.
        jumpForces = new List<float>(_jumpForces);

        // Example: with three forces [g, a1, a2] this is 1. The first air jump uses a1, the next
        // attempt turns air jumping off, and a2 is used only by Goat mode below. A one-entry list
        // gives -1, so flagInit stays false and WorkJmp returns UN.
        countAirJump = (jumpForces.Count - 1) - 1;// 0スタートのため、-1する

        // load
        rigid2D = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        hitJumpProc = goHitJump.GetComponent<HitJumpProc>();
 
        // check
        if (rigid2D != null && animator != null && hitJumpProc != null)
        {
            if (countAirJump >= 0)
            {
                hitJumpProc.Init(gameObject, _jumpForces[0]);
                flagInit = true;
            }
        }
    }

    //------------------------------------------------------
    // 本処理（現在の状態を返す）
    //------------------------------------------------------
    public eState WorkJmp(bool onJmpKey)
    {
        // check Init
        if (flagInit)
        {
            WorkJmpLocal(onJmpKey);
        }
        else
        {
            // 該当しない状態
            State = eState.UN;
        }

        return State;
    }

    //-----------------------------------------
    // ↓実処理
    //-----------------------------------------
    private void WorkJmpLocal(bool onJmpKey)
    {
        bool flagAirJmp = false;

        // ジャンプキー押下中の場合
        if (onJmpKey)
        {
            if (hitJumpProc.flagOnStep)
            {
                // Ground jump: keeps horizontal speed and hides the shadow until landing.
                rigid2D.velocity = new Vector2(rigid2D.velocity.x, jumpForces[0]);
                animator.SetBool(AnmTrg.AirFlag, true);
                goSdw.SetActive(false);
            }
            else
            {
                // 2段ジャンプの場合
                if (hitJumpProc.flagAirJump)
                {
                    // The counter grows on each air attempt and is reset only on landing.
                    counterAirJump++;

                    // check AirJumpflag
                    if (counterAirJump > countAirJump)
                    {
                        // ２段以上イ移行の場合、空中ジャンプを解除
                        hitJumpProc.SetFlagAirJump();
                    }
                    else
                    {
                        // 空中ジャンプ
                        rigid2D.velocity = new Vector2(rigid2D.velocity.x, jumpForces[counterAirJump]);
                        flagAirJmp = true;
                    }
                }

                // 空中ジャンプ回数制限なしのモードの場合
                if (!flagAirJmp && Option.GameMode == Option.GameModes.Goat)
                {
                    // In Goat mode, any air press that did not get a counted air jump uses the
                    // last force, so air jumps are unlimited there.
                    rigid2D.velocity = new Vector2(rigid2D.velocity.x, jumpForces[jumpForces.Count - 1]);
                    flagAirJmp = true;
                }
            }
        }

        // stepState
        if (hitJumpProc.flagOnStep)
        {
            // Landing needs both flagAir from an earlier airborne frame and HitJumpProc's fall
            // hit. Otherwise the ground state is G.
            State = eState.G;

            // check着地
            if (flagAir && hitJumpProc.flagHitFall)
            {
                flagAir = false;
                animator.SetBool(AnmTrg.AirFlag, false);
                animator.SetTrigger(AnmTrg.JmpEDTrigger);
                State = eState.landing;
                counterAirJump = 0;
                goSdw.SetActive(true);
            }
        }
        else
        {
            State = eState.A;

            // takeOff is reported only on the first airborne frame. An air jump in that same frame
            // still sets velocity but is reported as takeOff, not WJump.
            if (!flagAir)
            {
                flagAir = true;
                animator.SetTrigger(AnmTrg.JmpSTTrigger);
                State = eState.takeOff;
            }

            // check空中ジャンプ
            else if (flagAirJmp)
            {
                animator.SetTrigger(AnmTrg.WJmpTrigger);
                State = eState.WJump;
            }
        }
    }

    public void SetSdw(bool flagActive)
    {
        goSdw.SetActive(flagActive);
    }

    public void ExitStepMove(string stepMoveGoName)
    {
        hitJumpProc.ExitStepMove(stepMoveGoName);
    }
}
