/*
 * Adds kyoha's net throw. TrwNgam spawns a net beside the character on the side it faces, plays a
 * ground or air throw animation and starts a 0.3 second reload, during which further throws are
 * refused. Init must run before TrwNgam, because it fetches the components the throw uses.
 */
using UnityEngine;

/// <summary>
/// キャラクタ・キョーハ固有要素
/// </summary>
public class CharKha : MonoBehaviour
{
    // 定数
    private static readonly int ANM_EVTINT_TRW = 10;
    private static readonly int ANM_EVTINT_TRW_AIR = 11;
    private static readonly float TIME_RELOAD_NGAM = 0.3f;
    public enum eState { none, stThrow, reload } //キョーハ特別状態　ｷｬﾗｸﾀ上書用

    // Prefab
    public GameObject goNgam;

    // Inport
    Transform tfPlayers;
    public eState State { get; private set; }
    Animator animator;
    ObjData scOD;
    ObjWJmp objWJmp;
    


    // Parameter
    float timerReload;
    

    public void Init()
    {
        scOD = GetComponent<ObjData>();
        animator = GetComponent<Animator>();
        objWJmp = GetComponent<ObjWJmp>();
        tfPlayers = gameObject.transform.parent;
    }


    void Update()
    {
        // State is stThrow only until the next Update, which turns it into reload until the timer
        // runs out and then back to none.
        if (timerReload > 0)
        {
            timerReload -= Time.deltaTime;
            State = eState.reload;

            if (timerReload <= 0)
            {
                State = eState.none;
            }
        }
    }

    /// <summary>
    /// [なげあみ]を投げる
    /// 投げたらTrue、投げれなければFalseを返す
    /// </summary>
    public bool TrwNgam()
    {
        bool rtn = false;
        // Throws are accepted only from none, so they are at least 0.3 seconds apart.
        if (State == eState.none)
        {
            // Facing left puts the net 0.5 left, otherwise 0.5 right, and 0.25 below the
            // character, parented to the character's parent.
            bool posNega = (scOD.FlagLR == ObjData.FLAG_LEFT);
            float vecPlus = 0.5f;
            if (posNega)
            {
                vecPlus *= -1;
            }

            GameObject clone = Instantiate(goNgam,
                                new Vector3(transform.position.x + vecPlus, transform.position.y - 0.25f, transform.position.z),
                                Quaternion.identity, tfPlayers);
            clone.GetComponent<ngamCtrl>().Init(posNega);

            //なげあみ投げアニメーション再生
            int numEvtInt = ANM_EVTINT_TRW;
            // An airborne throw uses its own animation number.
            if (objWJmp.flagAir)
            {
                numEvtInt = ANM_EVTINT_TRW_AIR;
            }
            animator.SetInteger(AnmTrg.EvtInt, numEvtInt);
            animator.SetTrigger(AnmTrg.EvtTrigger);

            //キョーハ特別状態に遷移
            timerReload = TIME_RELOAD_NGAM;
            State = eState.stThrow; //なげあみ投げモーションタイマー設定（BasePEMV参照）＆重複処理防止
            rtn = true;
        }
        return rtn;
    }
}
