/*
 * Sets the animator's NearFlag bool true when the player enters this object's trigger and false
 * when the player leaves; ObjAnmLR reads that flag.
 */
using UnityEngine;

public class ObjAnmNear : MonoBehaviour
{
    private Animator animator;
    void Start()
    {
        animator = this.GetComponent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == NameTag.Player)
        {
            animator.SetBool (AnmTrg.NearFlag, true);
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == NameTag.Player)
        {
            animator.SetBool (AnmTrg.NearFlag, false);
        }
    }
}
