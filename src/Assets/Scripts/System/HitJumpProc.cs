/*
 * Tracks what a character is standing on, from a trigger on a child of that character; the parent
 * carries the Rigidbody2D and the grandparent is the container it returns to. Entering a surface
 * adds its name to a list and sets flagHitFall, staying sets flagOnStep and flagAirJump, and
 * leaving removes the name and clears the flags once the list is empty. Touching a moving step
 * reparents the character to it so it rides along, and leaving puts it back under the container.
 */
using System.Collections.Generic;
using UnityEngine;

public class HitJumpProc : MonoBehaviour
{
    public bool flagOnStep { get; private set; } = false;
    public bool flagAirJump { get; private set; } = false;
    public bool flagHitFall { get; private set; } = false;

    List<string> listNameHitGo = new List<string>();
    Transform tfPlayers;
    Rigidbody2D r2d;
    float JumpForces;
    GameObject goCH;

    /// <summary>
    /// Must be called before SetEnmJump, which reads goCH and JumpForces.
    /// </summary>
    public void Init(GameObject _goCH, float _jumpForces)
    {
        this.goCH = _goCH;
        this.JumpForces = _jumpForces;
    }

    void Start()
    {
        // The original container is captured here, before any reparenting to a moving step changes
        // the hierarchy.
        tfPlayers = this.transform.parent.parent;
        r2d = this.transform.parent.gameObject.GetComponent<Rigidbody2D>();
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if(other.tag == NameTag.stepPass)
        {
            // Pass-through steps only count while the body is falling or still (vy <= 0), so
            // rising through one from below does not land.
            if( r2d.velocity.y <= 0 )
            {
                flagHitFall = true;
                // Names are stored per contact, so the same name can appear more than once;
                // List.Remove later drops one occurrence at a time.
                listNameHitGo.Add(other.name);
            }
        }
        else if (other.tag == NameTag.stepMove)
        {
            this.transform.parent.SetParent(other.transform);
            flagHitFall = true;
            listNameHitGo.Add(other.name);
        }
        else if (other.tag == NameTag.FH || other.tag == NameTag.step || other.tag == NameTag.Wall)
        {
            flagHitFall = true;
            listNameHitGo.Add(other.name);
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == NameTag.FH || other.tag == NameTag.step || other.tag == NameTag.Wall || other.tag == NameTag.stepMove || other.tag == NameTag.stepPass)
        {
            flagOnStep = true;
            flagAirJump = true;
        }
    }
    
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == NameTag.FH || other.tag == NameTag.step || other.tag == NameTag.Wall || other.tag == NameTag.stepMove || other.tag == NameTag.stepPass)
        {
            // The flags clear only when the last tracked surface is left. For example, standing
            // across two steps and leaving one keeps both flags set.
            if(RemoveListNameHitGo(other.name) == true)
            {
                 flagOnStep = false;
                flagHitFall = false;
            }
            
        }
        if (other.tag == NameTag.stepMove)
        {
            if(this.transform.parent.gameObject.activeSelf == true)
            {
                this.transform.parent.SetParent(tfPlayers);
            }
        }
    }

    bool RemoveListNameHitGo(string name)
    {
        bool flag = false;
        listNameHitGo.Remove(name);
        if( listNameHitGo.Count == 0 )
        {
            flag = true;
        }
        return flag;
    }

    /// <summary>
    /// Clears flagAirJump; the next OnTriggerStay2D on a surface sets it again.
    /// </summary>
    public void SetFlagAirJump()
    {
        flagAirJump = false;
    }

    public void SetEnmJump()
    {
        Rigidbody2D cr2 = goCH.GetComponent<Rigidbody2D>();
        cr2.velocity = new Vector2(cr2.velocity.x, JumpForces);
    }

    /// <summary>
    /// Performs the moving-step part of OnTriggerExit2D for a given step name without a trigger
    /// event.
    /// </summary>
    public void ExitStepMove(string stepMoveGoName)
    {
        if(RemoveListNameHitGo(stepMoveGoName) == true)
        {
            flagOnStep = false;
            flagHitFall = false;
        }
        if(this.transform.parent.gameObject.activeSelf == true)
        {
            this.transform.parent.SetParent(tfPlayers);
        }
    }
}
