/*
 * Inverts the gravity of the goOri body while a Player, Enemy or FH collider overlaps this
 * trigger: the trigger callbacks keep a list of overlapping tags, and Update flips the sign and
 * the animator flag only on the frame that list turns empty or non-empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class OriSwCtrl : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{
		animator = GetComponent<Animator>();
		if( flagHiJump ) {
			grv = GRV_HIGHJUMP;
		} else {
			grv = GRV_NORMAL;
		}
		goOri.GetComponent<Rigidbody2D>().gravityScale = grv;
	}

	// Update is called once per frame
	void Update()
	{
		// Each entering collider adds its own entry, so gravity stays inverted until every one of
		// them has left.
		if( listHitTag.Count > 0 ) {
			flagOn = true;
		} else {
			flagOn = false;
		}
		if( flagOn != flagOnOld ) {
			if( flagOn ) {
				// For example, a high-jump switch turns 3.5 into -3.5.
				goOri.GetComponent<Rigidbody2D>().gravityScale = -grv;
				animator.SetBool(AnmTrg.OnFlag, true);
			} else {
				goOri.GetComponent<Rigidbody2D>().gravityScale = grv;
				animator.SetBool(AnmTrg.OnFlag, false);
			}
		}
		flagOnOld = flagOn;
    }
	private void OnTriggerEnter2D(Collider2D other) {
		if( other.tag == NameTag.FH ||
			other.tag == NameTag.Player ||
			other.tag == NameTag.Enemy ) {
			listHitTag.Add(other.tag);
		}
	}
	private void OnTriggerExit2D(Collider2D other) {
		if ( other.tag == NameTag.FH ||
			 other.tag == NameTag.Player ||
			 other.tag == NameTag.Enemy) {
			listHitTag.Remove(other.tag);
		}
	}
	////////////////////
	/// 変数宣言
	///
	public GameObject goOri;
	public bool flagHiJump;

	private List<string> listHitTag = new List<string>();

	private Animator animator;
	private bool flagOn = false;
	private bool flagOnOld = false;

	private float grv = GRV_NORMAL;
	private static readonly float GRV_NORMAL = 1.0f;
	private static readonly float GRV_HIGHJUMP = 3.5f;
}
