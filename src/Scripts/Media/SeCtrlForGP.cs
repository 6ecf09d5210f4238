/*
 * Plays gameplay sound effects by instantiating a copy of the chosen prefab for each request. The
 * copy goes under FolderSE when that is set, otherwise under this object's parent. ClearAll stops
 * every effect under FolderSE at once.
 */
using UnityEngine;

public class SeCtrlForGP : MonoBehaviour {

    public enum SEs
    {
        Jump01,
        Jump02,
        Swing01,
        ChangeCHFH,
        FHCtrlOff,
        GetSheep,
        Miss,
        GetCoin,
        ClearStage,
        Warp,
    };

    public GameObject FolderSE;
    public GameObject seJump01;
    public GameObject seJump02;
    public GameObject seSwing01;
    public GameObject seChangeCHFH;
    public GameObject seFHCtrlOff;
    public GameObject seGetSheep;
    public GameObject seMiss;
    public GameObject seGetCoin;
    public GameObject seClearStage;
    public GameObject seWarp;


    /// <summary>
    /// Returns true only when the ClearStage effect was actually spawned. An unassigned prefab
    /// field spawns nothing and returns false.
    /// </summary>
    public bool Play(SEs eSe)
    {
        bool retFlag = false;
        GameObject bufGO;
        switch (eSe)
        {
            case SEs.Jump01: bufGO = seJump01; break;
            case SEs.Jump02: bufGO = seJump02; break;
            case SEs.Swing01: bufGO = seSwing01; break;
            case SEs.ChangeCHFH: bufGO = seChangeCHFH; break;
            case SEs.FHCtrlOff: bufGO = seFHCtrlOff; break;
            case SEs.GetSheep: bufGO = seGetSheep; break;
            case SEs.Miss: bufGO = seMiss; break;
            case SEs.GetCoin: bufGO = seGetCoin; break;
            case SEs.ClearStage: bufGO = seClearStage; break;
            case SEs.Warp: bufGO = seWarp; break;
            default: bufGO = null; break;
        }

        if (bufGO != null)
        {
            if (FolderSE != null)
            {
                Instantiate(bufGO, FolderSE.transform);
            }
            else
            {
                Instantiate(bufGO, this.transform.parent);
            }
            if(eSe == SEs.ClearStage) retFlag = true;
        }

        return retFlag;
    }

    /*--------------------------------------------------*/

    //再生しているSEを全て終了
    public void ClearAll()
    {
        if (FolderSE != null)
        {
            // Counts down because DestroyImmediate removes each child at once, which shifts later
            // indices. Effects spawned under the parent while FolderSE was null are not reached.
            for (int i = FolderSE.transform.childCount - 1; i >= 0; i--)
            {
                DestroyImmediate(FolderSE.transform.GetChild(i).gameObject);
            }
        }
    }
}
