/*
 * Plays one looping music track on the object's AudioSource. It fades in from silence when
 * started, loops a section by seeking back, and on request fades out and destroys its own object.
 * A fade state and a countdown timer drive the volume each frame, using unscaled time so fades
 * continue while the game is paused.
 */
using UnityEngine;

public class BGMCtrl : MonoBehaviour
{
    private const float TIME_FADEIN = 2.5F;
    private const float TIME_FADEOUT = 1.5F;

    AudioSource source;
    enum states
    {
        none,
        fadeIn,
        fadeOut,
        delete,
    };
    states state;
    float fadetimer;
    float baseVolume;

    public float timeBgmStart;
    public float timeRoopStart;
    public float timeRoopEnd;
    
    void Start()
    {
        source = GetComponent<AudioSource>();
        
        if (source != null)
        {
            //プレイ開始
            baseVolume = source.volume;
            source.volume = 0;
            source.time = timeBgmStart;
            source.Play();
            state = states.fadeIn;
            fadetimer = TIME_FADEIN;
        }
    }
    
    void Update()
    {
        if (state == states.none)
        {
            if (source.time >= timeRoopEnd)
            {
                source.time = timeRoopStart;
                return;
            }
        }
        else
        {
            WorkFade();
        }
    }

    /// <summary>
    /// Volume is baseVolume times a 0 to 1 factor taken from the timer; for example, fading in with
    /// 1.25 of 2.5 seconds left gives 0.5. The timer is clamped at 0, so the factor reaches exactly
    /// 1 or 0 and the state can change.
    /// </summary>
    private void WorkFade()
    {
        float fadeAlfa = 0;
        if (state == states.fadeIn)
        {
            fadeAlfa = 1 - fadetimer / TIME_FADEIN;
            if (fadeAlfa == 1)
            {
                state = states.none;
            }
        }
        else if (state == states.fadeOut)
        {
            fadeAlfa = fadetimer / TIME_FADEOUT;
            if (fadeAlfa == 0)
            {
                state = states.delete;
                DestroyImmediate(gameObject);
            }
        }

        if (state != states.delete)
        {
            source.volume = baseVolume * fadeAlfa;
            fadetimer -= Time.unscaledDeltaTime;
            if (fadetimer < 0)
            {
                fadetimer = 0;
            }
        }
    }

    public void SetFadeOutDelete()
    {
        state = states.fadeOut;
        fadetimer = TIME_FADEOUT;
    }
}
