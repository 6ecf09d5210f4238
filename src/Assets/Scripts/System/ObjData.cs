/*
 * Holds per-object placement and facing data. InitData sets the renderer sorting order (unless
 * constOIL), the position with z kept, the facing mode and PosInit. Symmetric objects face left or
 * right by flipping the sign of localScale.x. Asymmetric objects set the animator's LeftFlag and
 * fire TurnTrigger when the facing changes. SetChangeAnm maps an integer to animator events, with
 * -1 meaning nothing and -2 meaning end.
 */
using UnityEngine;

public class ObjData : MonoBehaviour
{
    public static readonly float FLAG_RIGHT = 1f;
    public static readonly float FLAG_LEFT  = -1f;
    public static readonly int ANM_NONE     = -1;
    public static readonly int ANM_END      = -2;

    /// <summary>
    /// Signed direction, 1 for right and -1 for left, usable as a multiplier on horizontal values.
    /// </summary>
    public float FlagLR { get; private set; } = FLAG_RIGHT;
    public float OffsetYMsg { get; private set; }
    public enum SyncBacks
    {
        None    = 0,
        BackB,
        BackC
    };
	public SyncBacks SyncBack;
    public bool constOIL;
    private bool AsymmetryEnt = false;
    private bool flagLeftEnt = false;
    public bool FlagLeft {
        get
        {
            return flagLeftEnt;
        }
        private set
        {
            flagLeftEnt = value;
        }
    }
    public bool Asymmetry {
        get
        {
            return AsymmetryEnt;
        }
        private set
        {
            AsymmetryEnt = value;
        }
    }

    public Vector2 PosInit { get; private set; }
    public int OILayer { get; private set; }

    public void InitData(int oILayer, float posX, float posY)
    {
        InitData(oILayer, posX, posY, false, false);
    }
    public void InitData(int oILayer, float posX, float posY, bool asymmetry, bool left)
    {
        // OILayer is only recorded when a Renderer exists and constOIL is off; otherwise it keeps
        // its previous value.
        if(!this.constOIL)
        {
             Renderer renderer = this.transform.GetComponent<Renderer>();
            if(renderer != null)
            {
                renderer.sortingOrder = oILayer;
                OILayer = oILayer;
            }
        }
        this.transform.position = new Vector3(posX, posY, this.transform.position.z);
        // Asymmetry must be set before SetFlagLeft, because SetDirection branches on it.
        Asymmetry = asymmetry;
        SetFlagLeft(left);
        PosInit = new Vector2(posX, posY);
    }
    
    public void SetFlagLeft(bool value)
    {
        FlagLeft = value;
        FlagLR = FlagLeft ? FLAG_LEFT : FLAG_RIGHT;
        SetDirection();
    }

    public void SetTurn()
    {
        SetFlagLeft(!FlagLeft);
    }

    void SetDirection(){
        if(!Asymmetry)
        {
            // Flips only when the scale sign disagrees with the facing. For example, a scale x of
            // 2 with FlagLeft set becomes -2. A scale x of 0 never flips.
            if( (this.transform.localScale.x < 0 && !FlagLeft)
            || (this.transform.localScale.x > 0 && FlagLeft) )
            {
                float reverse = this.transform.localScale.x * -1f;
                this.transform.localScale = new Vector3(reverse, this.transform.localScale.y, this.transform.localScale.z);
            }
        }
        else{
            Animator animator =  this.GetComponent<Animator>();
            if(animator != null)
            {
                // Comparing the bool before and after the write fires TurnTrigger only on a real
                // change, not on every call.
                bool befL = animator.GetBool(AnmTrg.LeftFlag);
                animator.SetBool(AnmTrg.LeftFlag, FlagLR == FLAG_LEFT);
                bool aftL = animator.GetBool(AnmTrg.LeftFlag);
                if(befL != aftL)
                {
                    animator.SetTrigger(AnmTrg.TurnTrigger);
                }
            }
        }
    }
    /// <summary>
    /// Flips the image without updating FlagLeft, so a later SetDirection may flip it back to match
    /// the flag.
    /// </summary>
    public void ReverseImage()
    {
        this.transform.localScale = new Vector3(-this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
    }

    public void SetOffsetYMsg(float offsetY)
    {
        OffsetYMsg = offsetY;
    }

    public void SetChangeAnm(int num)
    {
        // A num of -1 does nothing and -2 fires EndTrigger; any other value is written to EvtInt
        // before EvtTrigger fires, so the animator sees the new number.
        if(num == ANM_NONE) return;

        Animator animator =  this.GetComponent<Animator>();
        if(animator != null)
        {
            if(num == ANM_END)
            {
                animator.SetTrigger(AnmTrg.EndTrigger);
            }
            else
            {
                animator.SetInteger(AnmTrg.EvtInt, num);
                animator.SetTrigger(AnmTrg.EvtTrigger);
            }
        }
    }
}
