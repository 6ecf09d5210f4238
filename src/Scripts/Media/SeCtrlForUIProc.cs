/*
 * Plays interface sound effects the same way as the gameplay version. Each Play copies the chosen
 * prefab under FolderSE, or under this object's parent when FolderSE is unset, and ClearAll
 * destroys FolderSE's children.
 */
using UnityEngine;

public class SeCtrlForUIProc : MonoBehaviour {

    public enum SEs
    {
        Select,
        Opne,
        Close,
    };

    public GameObject FolderSE;
    public GameObject seSelect;
    public GameObject seOpen;
    public GameObject seClose;

    /*--------------------------------------------------*/

    //SEプレハブを再生用にコピー、役割終わったらDestroy
    public void Play(SEs eSe)
    {
        GameObject bufGO;
        switch (eSe)
        {
            case SEs.Select: bufGO = seSelect; break; 
            case SEs.Opne: bufGO = seOpen; break;
            case SEs.Close: bufGO = seClose; break;
            default :bufGO = null; break;
        }

        if(bufGO != null)
        {
            if (FolderSE != null)
            {
                Instantiate(bufGO, FolderSE.transform);
            }
            else
            {
                Instantiate(bufGO, this.transform.parent);
            }
        }
    }

    //再生しているSEを全て終了
    public void ClearAll()
    {
        if (FolderSE != null)
        {
            // Iterates from the last child because DestroyImmediate detaches it immediately, which
            // would shift the indices of a forward loop.
            for (int i = FolderSE.transform.childCount - 1; i >= 0; i--)
            {
                DestroyImmediate(FolderSE.transform.GetChild(i).gameObject);
            }
        }
    }

}
