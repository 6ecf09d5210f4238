/*
 * Shows the clear images that match the saved character, hides them again, and hands out the two
 * ring objects to callers.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClrCtrl : MonoBehaviour {
	public Image goImageClr01;
	public Image goImageClr02;
	public Image goImageClrText;
	public GameObject goClrRing;
	public GameObject goMissRing;
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	/// <summary>
	/// Only sachi and kyoha have an image, so for any other Troubleshooter value nothing is
	/// enabled. The shared text image comes on with either one, and the animator's event trigger
	/// starts that image's animation.
	/// </summary>
	public void SetClrImage () {	
		if (SysData.ThisData.Troubleshooter == (int)Option.eTroubleshooter.sachi) {
			this.goImageClr01.enabled = true;
			this.goImageClrText.enabled = true;
			this.goImageClr01.GetComponent<Animator>().SetTrigger(AnmTrg.EvtTrigger);
		} else if (SysData.ThisData.Troubleshooter == (int)Option.eTroubleshooter.kyoha) {
			this.goImageClr02.enabled = true;
			this.goImageClrText.enabled = true;
			this.goImageClr02.GetComponent<Animator>().SetTrigger(AnmTrg.EvtTrigger);
		}
	}
	/// <summary>
	/// Hides all three images, which undoes SetClrImage for either character.
	/// </summary>
	public void ClrAllImage () {
		this.goImageClr01.enabled = false;
		this.goImageClr02.enabled = false;
		this.goImageClrText.enabled = false;
	}
	public GameObject GetGOClearRing () {
		return this.goClrRing;
	}
	public GameObject GetGOMissRing () {
		return this.goMissRing;
	}
}
