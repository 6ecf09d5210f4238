/*
 * Picks one of four face Image prefabs by EnDiff and creates it on the given canvas; the
 * UICharCtrl starts in next mode if requested and set mode otherwise, and unknown values use the
 * talk face.
 */
using UnityEngine;
using UnityEngine.UI;

public class EvNonCtrl : MonoBehaviour
{
	public enum EnDiff
    {
		d01_Talk,
		d02_Doya,
		d03_Smile,
		d04_Surprise,
	}

	public Image goNon01;
	public Image goNon02;
	public Image goNon03;
	public Image goNon04;

	public Image SetImg(EnDiff face, bool next, GameObject canvas)
    {
		UICharCtrl.eMode mode = UICharCtrl.eMode.set;
		if (next) mode = UICharCtrl.eMode.next;

		Image useCharNon;
		switch (face)
		{
			case EnDiff.d01_Talk:
				useCharNon = goNon01;
				break;
			case EnDiff.d02_Doya:
				useCharNon = goNon02;
				break;
			case EnDiff.d03_Smile:
				useCharNon = goNon03;
				break;
			case EnDiff.d04_Surprise:
				useCharNon = goNon04;
				break;

			default:
				useCharNon = goNon01;
				break;
		}

		Image imgChar = Instantiate(useCharNon, Vector3.zero, Quaternion.identity);
		// Passing false keeps the prefab's local layout instead of its world position.
		imgChar.transform.SetParent(canvas.transform, false);
		UICharCtrl myCharNext = imgChar.GetComponent<UICharCtrl>();
		myCharNext.Init(mode);
		return imgChar;
	}
}
