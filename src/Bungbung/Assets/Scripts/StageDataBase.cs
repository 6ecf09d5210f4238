using UnityEngine;

/// <summary>
/// 各ステージの定義クラス
/// StageData0xクラスの基底クラス
/// </summary>
public abstract class StageDataBase : MonoBehaviour
{
    protected StageProc scStageCtrl;

    /// <summary>
    /// ステージ毎にエリア構成を実装
    /// </summary>
    protected abstract void InitArea(GameObject goChar);

    /// <summary>
    /// シーン毎に設定された自分のステージ番号
    /// </summary>
    protected int ThisStageNum { get; set; }

    /// <summary>
    /// Caches the StageProc on this object before InitArea runs, so subclasses can already use
    /// scStageCtrl inside InitArea.
    /// </summary>
    public void InitStage(GameObject goChar)
    {
        scStageCtrl = GetComponent<StageProc>();
        InitArea(goChar);
    }
}
