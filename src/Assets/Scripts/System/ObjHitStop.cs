/*
 * SetHitStop calls World.SetPoseL(true), and the timer releases it with SetPoseL(false) once it
 * runs out. The timer counts in unscaled time, so Time.timeScale does not slow it, and a new call
 * restarts it.
 */
using UnityEngine;

public class ObjHitStop : MonoBehaviour
{
    private float timerHitStop = 0f;

    void Update()
    {
        if(timerHitStop > 0)
        {
            timerHitStop -= Time.unscaledDeltaTime;
            if(timerHitStop <= 0)
            {
                World.SetPoseL(false);
            }
        }
    }

    public void SetHitStop(float time)
    {
        this.timerHitStop = time;
        World.SetPoseL(true);
    }
}
