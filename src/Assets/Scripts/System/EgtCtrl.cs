/*
 * Works as a warp entrance. At start it picks the exit point for the current stage and spawns the
 * exit marker prefab just below that point, under this object's parent. When the player enters its
 * trigger, it moves the player to the exit, plays the warp sound and shakes the main camera.
 */
using UnityEngine;

public class EgtCtrl : MonoBehaviour
{
    public GameObject egt01X;
    private static readonly float POSY_ADD_WARPOBJ = -0.43f;

     GameProc scGameProc;

    Vector2 warpPos = Vector2.zero;
    ObjShake scObjShake;
    // Start is called before the first frame update
    void Start()
    {
        this.scGameProc = GameObject.FindGameObjectWithTag(NameTag.GameController).GetComponent<GameProc>();
        this.scObjShake = Camera.main.gameObject.GetComponent<ObjShake>();

        // SetWarpPos must run before the marker position is computed, because that position is
        // derived from warpPos. For Stage1 the marker lands at (6.0, -1.1 - 0.43) = (6.0, -1.53).
        SetWarpPos();
        Vector2 baseWarpObjPos=new Vector2(warpPos.x, warpPos.y + POSY_ADD_WARPOBJ);
        Instantiate
                            (
                                egt01X, new Vector3(baseWarpObjPos.x, baseWarpObjPos.y, 0),
                                Quaternion.identity, this.transform.parent
                            );
    }

    /// <summary>
    /// Only Stage1 assigns an exit here; on any other stage warpPos stays Vector2.zero.
    /// </summary>
    void SetWarpPos()
    {
        if(GameInfo.StageNum == GameInfo.SNum.Stage1)
        {
             warpPos = new Vector2(6.0f, -1.1f);
        }
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if(other.tag == NameTag.Player)
        {
            GameObject goPL = other.gameObject;
            if(goPL != null)
            {
                goPL.transform.position = new Vector3(this.warpPos.x, this.warpPos.y, 0);
            }
            this.scGameProc.PlaySE(SeCtrlForGP.SEs.Warp);
            this.scObjShake.DamageShake(ObjShake.Impacts.low);
        }
    }
}
