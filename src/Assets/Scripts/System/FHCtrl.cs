/*
 * Drives a falling piece the player steers. After a short wait it falls at a speed pair chosen
 * from the troubleshooter option. While the control target is FH, keys steer it sideways inside
 * the map bounds, speed up the drop and rotate it. Its first collision locks it into set mode,
 * raises the global placed flag and hands it to gravity. SetNextMode turns it into a kinematic
 * UI-layer display, and ClearSelf removes it unless ObjSptStepMove is moving it.
 */
using UnityEngine;

public class FHCtrl : MonoBehaviour
{
    // 横移動速度
    private static readonly float SPEED_LR_SCH  = 3f;
    private static readonly float SPEED_DOWN_SCH= 0.7f;
    private static readonly float SPEED_LR_KHA  = 3.5f;
    private static readonly float SPEED_DOWN_KHA= 0.65f;
    private float speedDown = SPEED_LR_SCH;
    private float speedLR   = SPEED_DOWN_SCH;
    private static readonly float SPEED_MAX_DOWN = 10.0f;
    private static readonly float TIME_WAIT_FIRST   = 0.2f;
        private float timerWaitFirst = TIME_WAIT_FIRST;

    // 可変変数
    public float initOffsetPosY;
    public bool  existAnmRun;
    public bool  existAnmStp;

    private Rigidbody2D rigid2D;
    private ObjSptStepMove objSptStepMove;
    private GameProc scGameProc;

    private enum eKind
    {
        first = 0,
        move,
        set,
        next,
    };
    eKind kind =eKind.first;
    private Option.eTroubleshooter TrbSt;

    public bool FlagSetFH { get; private set; } = false;

    // 配置モードにしたか
    private bool flagSet;    // true:配置モードにした
    void Start()
    {
        rigid2D         = GetComponent<Rigidbody2D>();
        objSptStepMove  = GetComponent<ObjSptStepMove>();
        scGameProc      = GameObject.FindGameObjectWithTag(NameTag.GameController).GetComponent<GameProc>();

        // SetNextMode may run before Start. In that case the speed setup and the reset of the
        // global placed flag are skipped.
        if (kind != eKind.next)     // animator が削除されているので
        {
            // Clears the global placed flag so a newly spawned piece counts as not yet placed.
            GameInfo.SetFlagSetFH(false);
            TrbSt = SysData.GetTroubleshooter();
            // Only sachi and kyoha assign a speed pair; any other value keeps the field
            // initializers.
            switch(TrbSt)
            {
                case Option.eTroubleshooter.sachi:
                    speedLR     = SPEED_LR_SCH;
                    speedDown   = SPEED_DOWN_SCH;
                    break;
                case Option.eTroubleshooter.kyoha:
                    speedLR     = SPEED_LR_KHA;
                    speedDown   = SPEED_DOWN_KHA;
                    break;
            }
        }
    }
  // Update is called once per frame

    void Update()
    {
        // Outside the Game state nothing runs, so the first-wait countdown also stops during
        // pauses or other states.
        if(GameInfo.State != GameInfo.States.Game)
        {
            return;
        }
        switch (kind)
        {
            case (eKind.first):
            {
                // With TIME_WAIT_FIRST at 0.2 the piece hangs for about 0.2 s of Game-state time.
                // It then starts falling at speedDown and keeps its current horizontal velocity.
                timerWaitFirst -= Time.deltaTime;
                if(timerWaitFirst <= 0)
                {
                    kind = eKind.move;
                    this.rigid2D.velocity = new Vector2( rigid2D.velocity.x, -speedDown );
                }
                // During the initial wait, button C can already switch the control target.
                CheckKeyInputFirst();
                break;
            }
            case (eKind.move):
            {
                workMove();
                break;
            }
            case (eKind.set):
            {
                workSet();
                break;
            }
        }
    }
    void workMove()
    {
        // Under BefFH, and under any target other than FH, no velocity is written, so the piece
        // keeps its last velocity.
        if(GameInfo.ControlTgt == GameInfo.CTgt.BefFH){
            return;
        }
        else if(GameInfo.ControlTgt == GameInfo.CTgt.FH)
        {
            CheckKeyInputMove();
        }
    }

    void workSet()
    {
    }

    void CheckKeyInputMove()
    {
        bool flagCH = false;
        float velx = 0f;
        float vely = 0f;

        // カギ
        if(InfoKey.OnBtnA == true)
        {
            // Pressing A hands control away. In that same frame the piece stops moving sideways
            // and falls at the normal speed.
            GameInfo.ChangeControlTgt();
            flagCH = true;
            scGameProc.PlaySE(SeCtrlForGP.SEs.ChangeCHFH);
            scGameProc.SetCmrMode(CmrCtrl.CameraMode.PlayerZoom);
        }

        // キー
        if(flagCH == true)
        {
            velx = 0f; 
            vely = -speedDown;
        }
        else
        {
            if(InfoKey.PressDown == true)
            {
                // Holding down replaces speedDown with SPEED_MAX_DOWN (10) for that frame.
                vely = -SPEED_MAX_DOWN;
            }
            else
            {
                vely = -speedDown;
            }
            // Sideways speed is only given while the piece is inside ±World.SIZE_HALFMAP. At an
            // edge, pushing outward leaves velx at 0.
            if((InfoKey.KeyLR == -1) && (this.transform.position.x > -World.SIZE_HALFMAP))
            {
                velx = -speedLR;
            }
            else if((InfoKey.KeyLR == 1) && (this.transform.position.x < World.SIZE_HALFMAP))
            {
                velx = speedLR;
            }
            else if( rigid2D.velocity.x != 0)
            {
                velx = 0f;
            }
            if (InfoKey.PressBtnB == true)
            {
                // B rotates clockwise and C counterclockwise, each at 180 degrees per second of
                // game time. B wins if both are held.
                this.transform.Rotate(0f, 0f, -180f * Time.deltaTime);
            }
            else if (InfoKey.PressBtnC == true)
            {
                this.transform.Rotate(0f, 0f, 180f * Time.deltaTime);
            }
    }
        // Both velocity components are overwritten every frame under FH, so physics-driven
        // horizontal drift is cancelled.
        rigid2D.velocity = new Vector2(velx, vely);
    }

    void CheckKeyInputFirst()
    {
        // カギ
        if(InfoKey.OnBtnC == true)
        {
            GameInfo.ChangeControlTgt();
            scGameProc.PlaySE(SeCtrlForGP.SEs.ChangeCHFH);
            scGameProc.SetCmrMode(CmrCtrl.CameraMode.PlayerZoom);
        }
    }

    /// <summary>
    /// Only the first collision has an effect. It switches to set mode, where Update does nothing,
    /// raises the local and global placed flags, sets gravity scale to 1 so the piece settles by
    /// physics, and plays the control-off sound.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D other)
    {
        if(flagSet == false)
        {
            flagSet = true;
            kind = eKind.set;
            this.FlagSetFH = true;
            GameInfo.SetFlagSetFH(true);
            rigid2D.gravityScale = 1.0f; 
            scGameProc.PlaySE(SeCtrlForGP.SEs.FHCtrlOff);
        }
    }
    /// <summary>
    /// The next kind matches no case in Update, so all input handling stops. The layer, sorting
    /// layer and kinematic body take the piece out of play and physics.
    /// </summary>
    public void SetNextMode()
    {
        // この階層に配置したように、にする
        kind = eKind.next;
        gameObject.layer = NameLyr.UI;
        gameObject.GetComponent<SpriteRenderer>().sortingLayerName = NameLyr.SR_UI;
        gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
    }
    /// <summary>
    /// A piece removed before it was ever placed still raises the global placed flag. It is
    /// destroyed only when ObjSptStepMove reports no movement.
    /// </summary>
    public void ClearSelf()
    {
        if(flagSet == false)
        {
            GameInfo.SetFlagSetFH(true);
        }
        if(objSptStepMove.flagMove == false)
        {
            Destroy(this.gameObject);
        }
    }

}
