/*
 * Moves one star outward from its parent along the direction given at Init, growing and fading it
 * over timeDel seconds, then leaves it as it is. Init must run before Update uses the renderer.
 */
using UnityEngine;


/// <summary>
/// エフェクト＞穴＞星エフェクト
/// </summary>
public class EfcDnfStarCtrl : MonoBehaviour
{
    // 定数
    private const float DISTANCE_LAST = 2.5f;
    private const float SCALE_LAST = 1f;

    // Inport
    Renderer myRend;

    // 調整前の初期パラメータ
    Vector2 posCoef;
    float timeDel;

    float timer;

    public void Init(Vector2 coef, float _timeDel)
    {
        myRend = GetComponent<Renderer>();
        posCoef = coef;
        timeDel = _timeDel;
    }

    void Update()
    {
        // タイマー発動
        if (timer < timeDel)
        {
            // With timeDel 0.75 and timer 0.375: nokori 0.5 and waru 0.5, so the star is 1.25
            // times coef from the centre, scale 0.5, alpha 0.5.
            float nokori = (timeDel - timer) / timeDel;
            float waru = 1.0f - nokori;

            float xNew = waru * DISTANCE_LAST * posCoef.x;
            float yNew = waru * DISTANCE_LAST * posCoef.y;
            transform.localPosition = new Vector3(xNew, yNew, transform.localPosition.z);

            float scal = waru * SCALE_LAST;
            // Scale never drops below 0.1, so the first frames still show a small star.
            if (scal < 0.1f)
            {
                scal = 0.1f;
            }
            transform.localScale = new Vector3(scal, scal, 1);

            myRend.material.color = new Color(1f, 1f, 1f, nokori);

            timer += Time.deltaTime;
        }

        // タイマー発動が終了したら処理なし
    }
}
