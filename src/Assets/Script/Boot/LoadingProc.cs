/*
 * Shows scene-loading progress as a percentage on a UI Text and lets callers show or hide that
 * text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingProc : MonoBehaviour
{
    public Text TextLdg;

    public void SetTextActive(bool active)
    {
        TextLdg.gameObject.SetActive(active);
    }

    public void SetLoadValue(float progress)
    {
        // The cast truncates, so 0.899 shows 89%; D2 pads one digit, so 0.05 shows 05%.
        int intValue = (int)(progress * 100);
        string val = string.Format("Now Loading... {0,0:D2}%", intValue);

        TextLdg.text = val;
    }
}
