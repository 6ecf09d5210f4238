/*
 * Shakes its object by offsetting it randomly every frame for a set duration inside a coroutine.
 * DamageShake and EventShake map Impacts low, mid and high to 0.1, 0.2 and 0.3 s with growing
 * magnitudes, and none does nothing. Only EventShake puts the object back at its start position
 * afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ObjShake : MonoBehaviour
{
    //*************************************************
    //* GameObject：MainCameraに貼り付ける
    //*************************************************

    public enum Impacts { none, low, mid, high};

    public void DamageShake(Impacts impact)
    {
        if (impact == Impacts.low)
        {
            Shake(0.1f, 0.015f, false);
        }
        else if (impact == Impacts.mid)
        {
            Shake(0.2f, 0.03f, false);
        }
        else if (impact == Impacts.high)
        {
            Shake(0.3f, 0.05f, false);
        }
    }

    public void EventShake(Impacts impact)
    {
        if (impact == Impacts.low)
        {
            Shake(0.1f, 0.02f, true);
        }
        else if (impact == Impacts.mid)
        {
            Shake(0.2f, 0.04f, true);
        }
        else if (impact == Impacts.high)
        {
            Shake(0.3f, 0.06f, true);
        }
    }

    public void Shake(float duration, float magnitude, bool returnFirstPos)
    {
        // Each call starts its own coroutine, so overlapping shakes add their offsets together.
        StartCoroutine(DoShake(duration, magnitude, returnFirstPos));
    }


    /// <summary>
    /// Shake this instance.
    /// </summary>
    /// <param name="duration">Duration.
    /// この関数を呼び出したら、durationの時間が経過するまで揺れる</param>
    /// <param name="magnitude">Magnitude.
    /// 数値が大きい程、大きく揺れる</param>
    private IEnumerator DoShake(float duration, float magnitude, bool returnFirstPos)
    {
        Vector3 firstPos;
        float elapsed;

        firstPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        elapsed = 0.0f;
        while (elapsed < duration)
        {
            Vector3 pos = transform.position;

            // Offsets are added to the current, already shaken position rather than to firstPos,
            // so the object wanders as a random walk. With magnitude 0.015, each axis moves up to
            // 0.015 per frame.
            float x = pos.x + Random.Range(-1f, 1f) * magnitude;
            float y = pos.y + Random.Range(-1f, 1f) * magnitude;

            transform.position = new Vector3(x, y, pos.z);

            // Unscaled time lets the shake finish even while Time.timeScale is 0.
            elapsed += Time.unscaledDeltaTime;

            yield return null;
        }

        // Without this, the drift from the random walk remains after the shake.
        if (returnFirstPos)
        {
            transform.position = new Vector3(firstPos.x, firstPos.y, firstPos.z);
        }
    }
}
