/*
 * Spins its object about the Z axis at Speed degrees per second while flagExe is true.
 * flagInitStop makes it start stopped, and SetExe switches the rotation on or off at runtime.
 */
using UnityEngine;

public class ObjRound : MonoBehaviour
{
    //***********************************************************
    //* GameObject:friecloudA、friecloudB、Planetに貼り付けによる使用
    //* ゲームの解像度が1080pのため、Z軸の回転のみで成立する
    //***********************************************************

    //memberVal
    public float Speed;
    public bool flagInitStop;

    //member
    private bool flagExe;

    //-----------------------------------------
    // 初期化
    //-----------------------------------------
    void Start()
    {
        flagExe = !flagInitStop;
    }

    //-----------------------------------------
    // update
    //-----------------------------------------
    void Update()
    {
        if (flagExe)
        {
            // Scaled by Time.deltaTime. For example, Speed 90 gives a quarter turn per second at
            // any frame rate, and rotation halts when timeScale is 0.
            transform.Rotate(new Vector3(0, 0, Speed) * Time.deltaTime);// 左回り                       
        }
    }

    //-----------------------------------------
    // 回転の実行状態を変更する
    //-----------------------------------------
    public void SetExe(bool _FlagExe)
    {
        flagExe = _FlagExe;
    }
}
