/*
 * Init adjusts an event portrait Image. In eMode.next it dims the image to grey, halves its scale
 * and moves it to a fixed anchored position, while eMode.set leaves color, position and scale
 * untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICharCtrl : MonoBehaviour
{
	public enum eMode
    {
		set,				// 話しているキャラ
		next,				// 次に話すキャラ
	}

	public static readonly float TIME_DOWN_CHAR = 0.3f;		// キーを受け付けるまでの時間

	private static readonly Color COLOR_NEXT = new Color(0.5f, 0.5f, 0.5f, 1.0f);
	private static readonly Vector2 POS_NEXT = new Vector2(300.0f, -200.0f);
	private static readonly float SCALE_NEXT = 0.5f;

	public void Init(eMode mode)
    {
		if (mode == eMode.next)
        {
			// 次の三角の横に暗く小さく出す
			GetComponent<Image>().color = COLOR_NEXT;
			GetComponent<RectTransform>().anchoredPosition = POS_NEXT;
			transform.localScale = new Vector3(SCALE_NEXT, SCALE_NEXT, 1.0f);
		}
	}
}
