/*
 * Moves and scales two optional background layers from the main camera's CmrCtrl. The work happens
 * in SetBackPos when it is called, since Update is empty, and a layer left unset is skipped.
 */
using UnityEngine;


public class BackCtrl : MonoBehaviour
{
    // Prefab
    public GameObject BackC; //カリング背景
    public GameObject BackB; //遠近法背景

    // Inport
    CmrCtrl scCmr;

    // Internal
    Vector2 BackSclInitB;
    Vector2 BackSclInitC;
    /// <summary>
    /// valN is the camera size relative to its default; valM halves its distance from 1, so valN 2
    /// gives valM 1.5 and valN 0.5 gives valM 0.75.
    /// </summary>
    private float valN { get { return scCmr.OrtSize / CmrCtrl.SIZE_DEFAULT; } }
    private float valM { get { return (valN + 1) * 0.5f; } }


    void Start()
    {
        scCmr = Camera.main.GetComponent<CmrCtrl>();
        if (BackB != null)
        {
            // Initial scales are captured once so that repeated SetBackPos calls never compound
            // the scaling.
            BackSclInitB = new Vector2(BackB.transform.localScale.x, BackB.transform.localScale.y);
        }
        if (BackC != null)
        {
            BackSclInitC = new Vector2(BackC.transform.localScale.x, BackC.transform.localScale.y);
        }
    }

    void Update()
    {
    }

    public void SetBackPos()
    {
        Vector2 camCurrentPos = scCmr.Pos;

        if (BackB != null)
        {
            // Layer B sits at the camera position times valN and is scaled by valM, so it changes
            // less with zoom than layer C.
            BackB.transform.position = new Vector3(camCurrentPos.x * valN, camCurrentPos.y * valN,
                                                    BackB.transform.position.z);
            BackB.transform.localScale = new Vector3(BackSclInitB.x * valM, BackSclInitB.y * valM,
                                                    BackB.transform.localScale.z);
        }
        if (BackC != null)
        {
            // Layer C follows the camera exactly and scales fully with valN.
            BackC.transform.position = new Vector3(camCurrentPos.x, camCurrentPos.y,
                                                BackC.transform.position.z);
            BackC.transform.localScale = new Vector3(BackSclInitC.x * valN, BackSclInitC.y * valN,
                                                BackC.transform.localScale.z);
        }
    }

    //////////////////
    // 外部出力

    public GameObject GetGoBackB() { return BackB; }
    public GameObject GetGoBackC() { return BackC; }
}
