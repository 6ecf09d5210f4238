/*
 * Collectible coin. When a Player or PLEX collider enters, it spawns goClrRing at the coin's
 * position under the coin's parent, has the GameProc on the GameController-tagged object play the
 * coin sound, and gives the main camera a low-impact shake. On the next Update it records the
 * pickup in GameInfo and destroys itself.
 */
using UnityEngine;

public class CoinCtrl: MonoBehaviour
{
    public GameObject goClrRing;

    // member
    private GameProc scGameProc;
    private bool flagGet;

    //-----------------------------------------
    // 初期化
    //-----------------------------------------
    void Start()
    {
        GameObject goGameController;

        goGameController = GameObject.FindGameObjectWithTag(NameTag.GameController);
        scGameProc = goGameController.GetComponent<GameProc>();
    }

    //-----------------------------------------
    // update
    //-----------------------------------------
    void Update()
    {
        if (flagGet)
        {
            GameInfo.SetFlagCoinGet(true);
            DestroyImmediate(gameObject);
        }
    }

    //-----------------------------------------
    // 判定 / main
    //-----------------------------------------
    private void OnTriggerEnter2D(Collider2D other)
    {
        // check player / plEx
        if (!flagGet && (other.tag == NameTag.Player || other.tag == NameTag.PLEX))
        {
            Instantiate(goClrRing, this.transform.position, Quaternion.identity, transform.parent);
            scGameProc.PlaySE(SeCtrlForGP.SEs.GetCoin);

            // camera
            GameObject goCamera = Camera.main.gameObject;
            ObjShake scObjShake = goCamera.GetComponent<ObjShake>();
            scObjShake.DamageShake(ObjShake.Impacts.low);

            // Raising this flag at once stops a second entering collider from repeating the
            // effects before Update removes the coin.
            flagGet = true;
        }
    }

}
