/*
 * Picks one of four face Image prefabs by EnDiff, creates it under the given canvas and starts its
 * UICharCtrl in set mode, or next mode when next is true; any other value falls back to the talk
 * face.
 */
using UnityEngine;
using UnityEngine.UI;

public class EvKhaCtrl : MonoBehaviour
{
	public enum EnDiff
    {
		d01_Talk,
		d02_Doya,
		d03_Smile,
		d04_Surprise,
	}

	public Image goKha01;
	public Image goKha02;
	public Image goKha03;
	public Image goKha04;

	public Image SetImg(EnDiff face, bool next, GameObject canvas)
    {
		UICharCtrl.eMode mode = UICharCtrl.eMode.set;
		if (next) mode = UICharCtrl.eMode.next;

		Image useCharKha;
		switch (face)
		{
			case EnDiff.d01_Talk:
				useCharKha = goKha01;
				break;
			case EnDiff.d02_Doya:
				useCharKha = goKha02;
				break;
			case EnDiff.d03_Smile:
				useCharKha = goKha03;
				break;
			case EnDiff.d04_Surprise:
				useCharKha = goKha04;
				break;

			default:
				useCharKha = goKha01;
				break;
		}

		Image imgChar = Instantiate(useCharKha, Vector3.zero, Quaternion.identity);
		// Passing false keeps the prefab's local layout relative to the canvas instead of its
		// world position.
		imgChar.transform.SetParent(canvas.transform, false);
		// The prefab needs a UICharCtrl component; without one GetComponent gives null and the
		// Init call below throws.
		UICharCtrl myCharNext = imgChar.GetComponent<UICharCtrl>();
		myCharNext.Init(mode);
		return imgChar;
	}
}
