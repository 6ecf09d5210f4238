/*
 * Moves the object at CoefMove units per second for TimeMove seconds, with a TimeMove of 0 meaning
 * endless. For example, CoefMove (2,0) with TimeMove 1.5 moves it about 3 units right. A negative
 * TimeMove never moves it.
 */
using UnityEngine;

public class ObjMove : MonoBehaviour
{
    public Vector2 CoefMove;
    public float TimeMove;
    private float TimerMove;
    private bool flagTimeZERO=false;
    public bool flagMoveStep = false;  // 足場への配置物の移動なので、移動中でもGameProcからObject.Destroy出来るように

    void Start()
    {
        this.TimerMove = this.TimeMove;
        if(this.TimeMove == 0)
        {
            this.flagTimeZERO = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(this.flagTimeZERO || TimerMove > 0)
        {
            float x =  CoefMove.x * Time.deltaTime + this.transform.position.x;
            float y =  CoefMove.y * Time.deltaTime + this.transform.position.y;
            this.transform.position = new Vector3(x, y, this.transform.position.z);
            if (!this.flagTimeZERO)
            {
                TimerMove -= Time.deltaTime;
            }
        }
    }
}
