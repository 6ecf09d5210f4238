/*
 * While GameInfo is in the Game state and control is on BefFH or FH, an InfoKey.OnUp press fires
 * the Efc projectile straight up at speedEfc from this object's position. It also plays the attack
 * trigger and spawns the seShotCzh sound object. A new shot is allowed only once shotEfc compares
 * equal to null, which Unity reports after the last shot is destroyed, so at most one shot is in
 * flight.
 */
using UnityEngine;

public class CzhCtrl : MonoBehaviour
{
    // mamberVal
    public GameObject Efc;
    public GameObject seShotCzh;

    private GameObject shotEfc;
    [SerializeField] private float speedEfc = 10f;

    private Animator    animator;
    private Transform   tfPlayers;

    //-----------------------------------------
    // 初期化
    //-----------------------------------------
    void Start()
    {
        animator = GetComponent<Animator>();

        // get
        GameObject goPlayer;
        goPlayer = GameObject.FindGameObjectWithTag(NameTag.Player);
        if (goPlayer != null)
        {
            // Shots are parented to the player's parent, not to the player, so they do not follow
            // the player. If no Player-tagged object exists at Start, tfPlayers stays null and
            // this object never fires.
            tfPlayers = goPlayer.transform.parent;
        }
    }

    //-----------------------------------------
    // update
    //-----------------------------------------
    void Update()
    {
        if (GameInfo.State == GameInfo.States.Game)
        {
            CheckKeyInput();
        }
    }

    //------------------------------------
    // 押下を取得
    //------------------------------------
    private void CheckKeyInput()
    {
        // check FH状態
        if (GameInfo.ControlTgt == GameInfo.CTgt.BefFH || GameInfo.ControlTgt == GameInfo.CTgt.FH)
        {
            // check key down
            if (InfoKey.OnUp && shotEfc == null && tfPlayers != null)
            {
                //Instantiate 
                shotEfc = Instantiate(Efc, tfPlayers);
                shotEfc.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                shotEfc.GetComponent<Rigidbody2D>().velocity = new Vector2(0, speedEfc);

                // ani shot
                animator.SetTrigger(AnmTrg.AtkTrigger);

                // se shot
                Instantiate(seShotCzh, transform);
            }
        }
    }
}
