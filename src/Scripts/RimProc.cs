using UnityEngine;

/// <summary>
/// Handles triggers on a stage rim. A player touching any rim except the top one causes a miss.
/// Objects tagged FH or stepMove that carry an FHCtrl are cleared by other rims, or they set
/// GameInfo's top-rim flag.
/// </summary>
public class RimProc : MonoBehaviour
{
    /*============
     * 変数
     *============*/
    /* public変数 */
    public bool flagTopRim;
    /*============
     * ﾒｿｯﾄﾞ
     *============*/

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        bool damage = false;
        if (other.tag == NameTag.Player)
        {
            if (!flagTopRim)
            {
                damage = true;
            }
        }
        else if (other.gameObject.tag == NameTag.FH || other.gameObject.tag == NameTag.stepMove)
        {
            FHCtrl scFHCtrl = other.gameObject.GetComponent<FHCtrl>();
            if (scFHCtrl != null)
            {
                if (flagTopRim)
                {
                    // Set on entry and cleared in OnTriggerExit2D, so the flag tracks such an
                    // object inside the top rim.
                    GameInfo.SetFlagInRimTopFH(true);
                }
                else
                {
                    scFHCtrl.ClearSelf();
                }
            }
        }
        if (damage)
        {
            GameInfo.SetStateMiss();
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == NameTag.FH || other.gameObject.tag == NameTag.stepMove)
        {
            FHCtrl scFHCtrl = other.gameObject.GetComponent<FHCtrl>();
            if (scFHCtrl != null)
            {
                if (flagTopRim)
                {
                    GameInfo.SetFlagInRimTopFH(false);
                }
            }
        }
    }
}
