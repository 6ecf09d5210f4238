/*
 * Scales a spawned sound effect by the SE volume option and starts it at timeStartOffset. It
 * destroys its own object after timePlay minus that offset in unscaled seconds; for example, 2 and
 * 0.5 give about 1.5 seconds.
 */
using UnityEngine;

public class PlaySECtrl : MonoBehaviour {

    public float timePlay = 0;
    public float timeStartOffset = 0;
    float timeEnd = 0;
    float upTimer = 0;

    // Use this for initialization
    void Start () {
        AudioSource thisAudioSource = GetComponent<AudioSource>();
        thisAudioSource.volume = thisAudioSource.volume * Option.GetNumVolumeSE();

        thisAudioSource.time = timeStartOffset;
        timeEnd = timePlay - timeStartOffset;
    }
	
	// Update is called once per frame
	void Update () {
        if (upTimer > timeEnd)
        {
            DestroyImmediate(gameObject);
        }
        upTimer += Time.unscaledDeltaTime;
    }
}
