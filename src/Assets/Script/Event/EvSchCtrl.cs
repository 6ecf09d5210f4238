/*
 * Creates the face Image chosen by EnDiff under the given canvas and starts its UICharCtrl in set
 * or next mode; EnDiff values outside the four cases use the talk face.
 */
using UnityEngine;
using UnityEngine.UI;

public class EvSchCtrl : MonoBehaviour
{
	public enum EnDiff
    {
		d01_Talk,
		d02_Doya,
		d03_Smile,
		d04_Surprise,
	}

	public Image goSch01;
	public Image goSch02;
	public Image goSch03;
	public Image goSch04;

	public Image SetImg(EnDiff face, bool next, GameObject canvas)
    {
		UICharCtrl.eMode mode = UICharCtrl.eMode.set;
		if (next) mode = UICharCtrl.eMode.next;

		Image useCharSch;
		switch (face)
		{
			case EnDiff.d01_Talk:
				useCharSch = goSch01;
				break;
			case EnDiff.d02_Doya:
				useCharSch = goSch02;
				break;
			case EnDiff.d03_Smile:
				useCharSch = goSch03;
				break;
			case EnDiff.d04_Surprise:
				useCharSch = goSch04;
				break;

			default:
				useCharSch = goSch01;
				break;
		}

		Image imgChar = Instantiate(useCharSch, Vector3.zero, Quaternion.identity);
		// Passing false places the image by its prefab-local layout inside the canvas.
		imgChar.transform.SetParent(canvas.transform, false);
		UICharCtrl myCharNext = imgChar.GetComponent<UICharCtrl>();
		myCharNext.Init(mode);
		return imgChar;
	}
}
