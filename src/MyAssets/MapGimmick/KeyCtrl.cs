/*
 * Key pickup. The first time a Player or PLEX collider enters, the key moves to 0.25 units below
 * the player's position reported by the ObjPLSeek on the same object. It is then parented to the
 * player's transform so it follows the player. flagGet makes this happen once.
 */
using UnityEngine;

public class KeyCtrl: MonoBehaviour
{
    // const
    private float POS_ADD_Y = -0.25f;

    // member
    private bool flagGet;
    private ObjPLSeek objPLSeek;

    //-----------------------------------------
    // 初期化
    //-----------------------------------------
    void Start()
    {
        objPLSeek = GetComponent<ObjPLSeek>();
    }

    //-----------------------------------------
    // update
    //-----------------------------------------
    void Update() { }

    //-----------------------------------------
    // 判定 / main
    //-----------------------------------------
    private void OnTriggerEnter2D(Collider2D other)
    {
        // check
        if (!flagGet)
        { 
            if (other.tag == NameTag.Player || other.tag == NameTag.PLEX)
            {
                flagGet = true;
                Vector2     plPos;

                // get
                plPos = objPLSeek.GetPLPos();

                // set
                transform.position = new Vector3(plPos.x, plPos.y + POS_ADD_Y, 0f);
                // If ObjPLSeek finds no player, the position is zero and the parent becomes null,
                // so the key is placed near the world origin at the scene root.
                transform.parent = objPLSeek.GetPlayerTF();
            }
        }
    }
}
