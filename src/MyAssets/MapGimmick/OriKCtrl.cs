/*
 * Lock that opens when an Efc-tagged collider whose ObjEfc kind is Key enters. It spawns the
 * key-open sound and a debris effect, initialised at the lock's position, and then destroys both
 * the key effect and itself.
 */
using UnityEngine;

public class OriKCtrl: MonoBehaviour
{
    public GameObject goEfcDnf;
    public GameObject seKeyOpen;

    //-----------------------------------------
    // 初期化
    //-----------------------------------------
    void Start() { }

    //-----------------------------------------
    // update
    //-----------------------------------------
    void Update() { }

    //-----------------------------------------
    // 判定
    //-----------------------------------------
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == NameTag.Efc)
        {
            ObjEfc objEfc = other.gameObject.GetComponent<ObjEfc>();

            if (objEfc != null)
            { 
                if (objEfc.GetKind() == ObjEfc.eKind.Key)
                {
                    // SE
                    Instantiate(seKeyOpen, transform.parent);

                    // efc DEBRIS
                    GameObject goEfc = Instantiate(goEfcDnf, this.transform.parent);
                    // Sound and debris are parented to this object's parent, not to this object,
                    // so they survive the Destroy of this object below.
                    goEfc.GetComponent<EfcDnfProc>().Init(this.transform.position);

                    // remove objSTR
                    Destroy(other.gameObject);

                    // remove self
                    Destroy(this.gameObject);
                }
            }
        }
    }
}
