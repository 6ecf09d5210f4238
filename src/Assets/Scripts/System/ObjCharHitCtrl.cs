/*
 * Latches a flag when the player enters the trigger. The flag stays set until ClearFlagHitCH is
 * called, which KmrCtrl does when it polls it.
 */
using UnityEngine;

public class ObjCharHitCtrl : MonoBehaviour
{
    public bool flagHitCH { get; private set; } = false;

    private void OnTriggerEnter2D(Collider2D other) {
        if(other.tag == NameTag.Player)
        {
            flagHitCH = true;
        }
    }
    public void ClearFlagHitCH()
    {
        flagHitCH = false;
    }
}
