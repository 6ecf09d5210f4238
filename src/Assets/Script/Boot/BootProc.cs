/*
 * At startup, initializes save data through the SaveDataCtrl on the same object and, only if that
 * succeeds, loads options, applies the inspector resolution on desktop players and sets the
 * quality level two below the highest index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BootProc : MonoBehaviour
{
    // Flag
    public bool FlagBoot { get; set; }

    // インポート
    public int ScreenWidth;
    public int ScreenHeight;
    SaveDataCtrl scSaveData;

    void Awake()
    {
        scSaveData = GetComponent<SaveDataCtrl>();
        // FlagBoot keeps the Init result; when it is false, options, resolution and quality are
        // all left untouched.
        FlagBoot = scSaveData.Init();

        if (FlagBoot)
        {
            scSaveData.LoadOption();

            //PC用解像度
            if (Application.platform == RuntimePlatform.WindowsPlayer ||
                Application.platform == RuntimePlatform.OSXPlayer ||
                Application.platform == RuntimePlatform.LinuxPlayer)
            {
                Screen.SetResolution(ScreenWidth, ScreenHeight, Option.FlagFullScreen);
            }

            //画質設定最高
            QualitySettings.SetQualityLevel(QualitySettings.names.Length - 2,
                                                        true);
        }
    }
}
