/*
 * Chooses background music and cross-fades it using up to three instantiated track objects, held
 * in slots A, B and C. Starting a different track asks every occupied slot to fade out, then a
 * coroutine instantiates the new track into the first empty slot. A slot empties once its fading
 * object destroys itself, because Unity's null check treats destroyed objects as null. Each slot's
 * prefab volume is remembered so that SetVolume can rescale it by the BGM option.
 */
using System.Collections;
using UnityEngine;

public class BGMPlayerCtrl : MonoBehaviour
{
    public enum Bgms {
        None,
        BugiiBeer,
        Supanite,
        Bye_bye_Cherry_Blossom_Road,
        MiracleMAXDaekness,
    };

    public GameObject BugiiBeer;
    public GameObject Supanite;
    public GameObject Bye_bye_Cherry_Blossom_Road;
    public GameObject MiracleMAXDaekness;
    GameObject goNowBGM_A;
    GameObject goNowBGM_B;
    GameObject goNowBGM_C;

    Bgms NowBGM;
    float baseVolBGM_A = 0;
    float baseVolBGM_B = 0;
    float baseVolBGM_C = 0;

    /// <summary>
    /// None stops everything. Requesting the track already playing does nothing, so repeated calls
    /// don't restart it.
    /// </summary>
    public void StartBGM(Bgms title)
    {
        //現在なっているBGMを終える処理を、今からなるTitleと比較してから行う
        if (title == Bgms.None)
        {
            StopBGM();
            NowBGM = title;
        }
        else if (title != NowBGM)
        {
            if (StopBGM())
            {
                StartCoroutine(StartFadeIn(0, title));
            }
            else
            {
                StartCoroutine(StartFadeIn(0, title));
            }
            NowBGM = title;
        }
    }

    //for 通常ゲーム
    public void StartBGMNormal(GameInfo.SNum stageNum,int indexA)
    {
        // Home and the two stages map to their own tracks, and indexA 9 switches either stage to
        // MiracleMAXDaekness; for example, Stage2 with indexA 3 gives Bye_bye_Cherry_Blossom_Road.
        // Any other stage leaves None, which stops the music.
        Bgms title = Bgms.None;

        if (stageNum == GameInfo.SNum.Home)
        {
            title = Bgms.BugiiBeer;
        }
        else if (stageNum == GameInfo.SNum.Stage1)
        {
            if(indexA == 9)
                title = Bgms.MiracleMAXDaekness;
            else
                title = Bgms.Supanite;
        }
        else if (stageNum == GameInfo.SNum.Stage2)
        {
            if (indexA == 9)
                title = Bgms.MiracleMAXDaekness;
            else
            title = Bgms.Bye_bye_Cherry_Blossom_Road;
        }
        StartBGM(title);
    }

    /// <summary>
    /// Returns whether any slot was occupied. Each track prefab must carry a BGMCtrl.
    /// </summary>
    private bool StopBGM()
    {
        bool retFlag = false;
        //現在なっているBGMを終える処理
        if (goNowBGM_A != null)
        {
            goNowBGM_A.GetComponent<BGMCtrl>().SetFadeOutDelete();
            retFlag = true;
        }
        if (goNowBGM_B != null)
        {
            goNowBGM_B.GetComponent<BGMCtrl>().SetFadeOutDelete();
            retFlag = true;
        }
        if (goNowBGM_C != null)
        {
            goNowBGM_C.GetComponent<BGMCtrl>().SetFadeOutDelete();
            retFlag = true;
        }
        return retFlag;
    }

    /// <summary>
    /// Only reached with a title other than None, so GetTitle returns a prefab field here. If all
    /// three slots still hold fading tracks, nothing starts and NowBGM becomes None, so a later
    /// request for the same title is not ignored.
    /// </summary>
    IEnumerator StartFadeIn(float waitTime, Bgms title)
    {
        yield return new WaitForSeconds(waitTime);

        //新しくBGMを流す処理
        if (goNowBGM_A == null)
        {
            goNowBGM_A = Instantiate(GetTitle(title), this.transform);
            AudioSource buffAudioSource = goNowBGM_A.GetComponent<AudioSource>();
            baseVolBGM_A = buffAudioSource.volume;
            // This scaled volume is set before BGMCtrl.Start runs, so BGMCtrl takes it as the base
            // for its fades.
            buffAudioSource.volume = baseVolBGM_A * Option.GetNumVolumeBGM();
        }
        else if (goNowBGM_B == null)
        {
            goNowBGM_B = Instantiate(GetTitle(title), this.transform);
            AudioSource buffAudioSource = goNowBGM_B.GetComponent<AudioSource>();
            baseVolBGM_B = buffAudioSource.volume;
            buffAudioSource.volume = baseVolBGM_B * Option.GetNumVolumeBGM();
        }
        else if (goNowBGM_C == null)
        {
            goNowBGM_C = Instantiate(GetTitle(title), this.transform);
            AudioSource buffAudioSource = goNowBGM_C.GetComponent<AudioSource>();
            baseVolBGM_C = buffAudioSource.volume;
            buffAudioSource.volume = baseVolBGM_C * Option.GetNumVolumeBGM();
        }
        else
        {
            NowBGM = Bgms.None;
        }
    }

    private GameObject GetTitle(Bgms title)
    {
        if (title == Bgms.BugiiBeer)
        {
            return BugiiBeer;
        }
        else if (title == Bgms.Supanite)
        {
            return Supanite;
        }
        else if (title == Bgms.Bye_bye_Cherry_Blossom_Road)
        {
            return Bye_bye_Cherry_Blossom_Road;
        }
        else if (title == Bgms.MiracleMAXDaekness)
        {
            return MiracleMAXDaekness;
        }
        return null;
    }

    /// <summary>
    /// Reapplies the BGM option to each live track from its stored prefab volume. BGMCtrl rewrites
    /// the volume every frame while fading, so the change holds once the track has finished fading.
    /// </summary>
    public void SetVolume()
    {
        if (goNowBGM_A != null)
        {
            AudioSource bufSource = goNowBGM_A.GetComponent<AudioSource>();
            bufSource.volume = baseVolBGM_A * Option.GetNumVolumeBGM();
        }
        if (goNowBGM_B != null)
        {
            AudioSource bufSource = goNowBGM_B.GetComponent<AudioSource>();
            bufSource.volume = baseVolBGM_B * Option.GetNumVolumeBGM();
        }
        if (goNowBGM_C != null)
        {
            AudioSource bufSource = goNowBGM_C.GetComponent<AudioSource>();
            bufSource.volume = baseVolBGM_C * Option.GetNumVolumeBGM();
        }
    }
}
