/*
 * Every 0.5 s it checks a condition on this object's siblings. For ZeroEnemy, once no child of the
 * parent is tagged Enemy or sits on the Enemy layer, it sets tgtGo to the opposite of the active
 * state it had at Start, and it stops checking after that.
 */
using UnityEngine;

public class ObjActCond : MonoBehaviour
{
    private static readonly float TIME_COND = 0.5f;

    public enum eActCond{
        ZeroEnemy,
    };

    public GameObject tgtGo;
	public eActCond ActCond;
    private bool flagEnd;
    private bool actInit;

    private float timerCond = TIME_COND;

    void Start()
    {
        // The active state of tgtGo is recorded once at Start, so the later toggle is relative to
        // this value, not to later changes.
        actInit = tgtGo.activeSelf;
    }

    // Update is called once per frame
    void Update()
    {
        if(flagEnd == false)
        {
            if(timerCond > 0)
            {
                timerCond -= Time.deltaTime;
            }
            else
            {
                timerCond = TIME_COND;
                switch(this.ActCond)
                {
                    case(eActCond.ZeroEnemy):
                        CheckZeroEnemy();
                        break;
                }
            }
        }
    }

    void CheckZeroEnemy()
    {
        bool flag = false;
        // The scan covers every child of the parent, this object included. A single enemy found by
        // tag or by layer ends the scan.
        foreach (Transform child in this.transform.parent)
        {
            if(child.tag == NameTag.Enemy){
                flag = true;
                break;
            }else if(child.gameObject.layer == NameLyr.Enemy){
                flag = true;
                break;
            }
        }
        if(flag == false)
        {
            // 敵がいない。初期値と逆状態にする
            tgtGo.SetActive( !actInit );
            flagEnd = true;
        }
    }
}
