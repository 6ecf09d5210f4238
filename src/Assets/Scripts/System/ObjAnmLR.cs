/*
 * Turns an object to face the player, using ObjPLSeek to find the player's side. It either drives
 * the animator's LeftFlag bool or flips the sign of localScale.x when FlagScaleTurn is set. In
 * FacionPLifNear mode with the animator, it only turns while the animator's NearFlag is true; that
 * flag is set by ObjAnmNear.
 */
using UnityEngine;

public class ObjAnmLR : MonoBehaviour
{
    public enum eMode{
        None,
        FacionPL,
        FacionPLifNear
    };
	public eMode Mode;
    public bool FlagScaleTurn;
    private bool flagInit = false;

    private Animator animator;
    private ObjPLSeek scObjPLSeek;

    void Start()
    {
        // 反転のみなら不要
        if(!this.FlagScaleTurn)
        {
            // The animator is only fetched in animator mode; scale mode never touches it.
            this.animator = this.GetComponent<Animator>();
        }

        if(this.Mode == eMode.FacionPL || this.Mode == eMode.FacionPLifNear)
        {
            this.scObjPLSeek = this.GetComponent<ObjPLSeek>();
            // Without an ObjPLSeek, flagInit stays false and Update does nothing.
            if(this.scObjPLSeek != null)
            {
                this.flagInit = true;
            }
        }
    }

    void Update()
    {
        if(this.flagInit == true)
         {
            switch(this.Mode)
            {
                case eMode.FacionPL:
                    WorkFacionPL();
                    break;
                case eMode.FacionPLifNear:
                    WorkFacionPLifNear();
                    break;
            }
        }

    }

    void WorkFacionPL()
    {
        // 横方向を向く
        if(this.scObjPLSeek.CheckPLLeft() == true)
        {
            if(this.FlagScaleTurn == false)
            {
                // Writes the bool only when it actually changes.
                if( (animator.GetBool(AnmTrg.LeftFlag) == false) && (this.FlagScaleTurn == false))
                {
                        animator.SetBool(AnmTrg.LeftFlag, true);
                }
            }
            else
            {
                // A negative scale x means facing left. For example, a scale x of 1 becomes -1
                // when the player is on the left. The sign check prevents flipping back and forth
                // every frame.
                if(this.transform.localScale.x >= 0)
                {
                    this.transform.localScale = new Vector3(-this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
                }
            }
        }
        else
        {
            if(this.FlagScaleTurn == false)
            {
                if(animator.GetBool(AnmTrg.LeftFlag) == true)
                {
                    animator.SetBool(AnmTrg.LeftFlag, false);
                }
            }
            else
             {
                if(this.transform.localScale.x < 0)
                {
                    this.transform.localScale = new Vector3(-this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
                }
            }
        }
    }

    void WorkFacionPLifNear()
    {
        // In scale mode the near condition is not checked, because no animator is held to read
        // NearFlag from.
        if(this.FlagScaleTurn == false)
        {
            if(animator.GetBool(AnmTrg.NearFlag) == true)
            {
                WorkFacionPL();
            }
        }
        else
        {
            WorkFacionPL();
        }
    }
}
