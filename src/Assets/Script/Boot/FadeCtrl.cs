/*
 * Fades a full-screen image. FadeIn starts it opaque and clears it over TIME_FADE seconds of
 * unscaled time, then disables it; FadeOut starts it clear and leaves it opaque and enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeCtrl : MonoBehaviour
{
    // Const
    public static readonly float TIME_FADE = 1.0f;

    // Internal State
    enum StateFades { None, In, Out }

    // Prefab Controller
    public Image imgFade;

    // Internal Value
    StateFades stateFade;
    float timerFade;


    void Update()
    {
        if (stateFade != StateFades.None)
        {
            // Unscaled time lets a fade run even while timeScale is 0.
            timerFade -= Time.unscaledDeltaTime;
            if (timerFade <= 0)
            {
                timerFade = 0;
            }

            // タイマー位置で濃さを決める
            float alpha = timerFade / TIME_FADE;
            // Out inverts the ratio: with 0.25 s left of 1 s, In gives alpha 0.25 and Out gives
            // 0.75.
            if (stateFade == StateFades.Out)
            {
                alpha = 1 - alpha;
            }
            SetAlpha(alpha);

            // The timer is clamped to exactly 0 above, so this comparison is reached on the last
            // frame.
            if (timerFade == 0)
            {
                if (stateFade == StateFades.In)
                {
                    imgFade.enabled = false;
                }
                stateFade = StateFades.None;
            }
        }
    }

    /// <summary>
    /// 黒から画面を出す
    /// </summary>
    public void FadeIn()
    {
        StartFade(StateFades.In, 1);
    }

    /// <summary>
    /// 画面を黒にする
    /// </summary>
    public void FadeOut()
    {
        StartFade(StateFades.Out, 0);
    }

    void StartFade(StateFades state, float alpha)
    {
        stateFade = state;
        timerFade = TIME_FADE;
        imgFade.enabled = true;
        SetAlpha(alpha);
    }

    void SetAlpha(float alpha)
    {
        imgFade.color = new Color(imgFade.color.r, imgFade.color.g, imgFade.color.b, alpha);
    }
}
