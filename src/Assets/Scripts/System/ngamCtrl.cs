/*
 * Runs a short-lived projectile. Init gives it a velocity from pSpeed, the facing and the up/down
 * keys, and sets its lifetime to pTime. Update destroys it when the lifetime runs out, and walls
 * destroy it on contact. Init must run before the first Update, because timerDel starts at 0 and
 * would destroy it at once.
 */
using UnityEngine;

public class ngamCtrl : MonoBehaviour
{
    public float pSpeed;
    public float pTime;

    private Rigidbody2D rigid2D;
    float timerDel=0;

    // Update is called once per frame
    void Update()
    {
        if(timerDel > 0)
        {
            timerDel -= Time.deltaTime;
        }
        else
        {
            Object.DestroyImmediate(this.gameObject);
        }
    }

    public void Init(bool flagleft)
    {
        rigid2D = this.GetComponent<Rigidbody2D>();

        if(rigid2D == null)
        {
            // Without a Rigidbody2D the lifetime is zero, so the next Update destroys the object.
            timerDel = 0;
        }
        else
        {
            float vx = pSpeed;
            // With pSpeed 5 and up held, vy = 0.7 + 4 = 4.7 and vx = 5 × 0.8 = 4 (negated when
            // facing left). Down instead gives vy = 0.7 - 4 = -3.3.
            float vy = 0.7f;
            if(flagleft == true)
            {
                vx *= -1f;
                this.transform.localScale = new Vector3(this.transform.localScale.x * -1f, this.transform.localScale.y, this.transform.localScale.z);
            }
            if (InfoKey.PressUp == true)
            {
                vy += pSpeed * 0.8f;
                vx *= 0.8f;
            }else if (InfoKey.PressDown == true)
            {
                vy += pSpeed * -0.8f;
                vx *= 0.8f;
            }
            rigid2D.velocity = new Vector2(vx, vy);
            timerDel = this.pTime;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == NameTag.Wall)
        {
            Destroy(this.gameObject);
        }
    }
}
