/*
 * Shared damage handling for enemies: a subclass calls Init with its starting hit points from its
 * own startup, which also caches the camera shaker, animator, ObjData and ObjPLSeek that the
 * subclass uses. On a 2D trigger contact, the contact's tag and its ObjEfc kind decide whether hit
 * points drop. A camera shake follows, and in the Normal state a damage animation. Hit points can
 * reach zero or below here without the enemy being removed; okmCtrl checks hp in its own Update.
 */
using UnityEngine;
using static ObjEfc;
using static ObjShake;

public class BaseEnemy : MonoBehaviour
{
    public GameObject goEfcDnf;
    public GameObject seHitJump;

    /// <summary>
    /// Fixed damage from a stomp contact; okmCtrl starts at 30, so three stomps take it to zero.
    /// </summary>
    protected static readonly float DMG_STAMP_CH = 10f;

    protected ObjShake scObjShake;
    protected Animator animator;
    protected ObjData objData;
    protected ObjPLSeek scObjPLSeek;

    protected eStates states;
    protected float hp { get; set; }

    public enum eStates
    {
        Normal, Dodge, Guard, Attck, DontFight
    }

    protected void Init(float _hp)
    {
        hp = _hp;
        scObjShake = Camera.main.GetComponent<ObjShake>();
        animator = GetComponent<Animator>();
        objData = GetComponent<ObjData>();
        scObjPLSeek = GetComponent<ObjPLSeek>();
    }

    public void SetShake(Impacts impact)
    {
        scObjShake.DamageShake(impact);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        bool flag = false;

        if (other.tag == NameTag.Efc
            || other.tag == NameTag.PLEX)
        {
            if (other.gameObject.TryGetComponent(out ObjEfc theEfc))
            {
                if (theEfc.GetKind() == eKind.Danger
                    || theEfc.GetKind() == eKind.AtkP)
                {
                    hp -= theEfc.GetPower();
                    theEfc.SetHitSE(transform.parent);
                    flag = true;
                }
                // One-shot effects are destroyed on contact even when their kind deals no damage.
                if (theEfc.FlagOneShot)
                {
                    Destroy(other.gameObject);
                }
            }
        }
        else if(other.tag == NameTag.hitJump)
        {
            hp -= DMG_STAMP_CH;
            Instantiate(seHitJump, transform.parent);

            if (other.gameObject.TryGetComponent(out HitJumpProc theProc))
            {
                theProc.SetEnmJump();
            }
            flag = true;
        }

        // Only a damaging contact shakes the camera: low while hp remains, mid on the hit that
        // takes it to zero or below. The damage trigger is skipped outside Normal, so okmCtrl in
        // its Attck state gets none.
        if (flag)
        {
            if (hp > 0f)
            {
                SetShake(Impacts.low);

                if (states == eStates.Normal)
                {
                    if (animator != null)
                    {
                        animator.SetTrigger(AnmTrg.DmgTrigger);
                    }
                }
            }
            else
            {
                SetShake(Impacts.mid);
            }
        }
    }
}
