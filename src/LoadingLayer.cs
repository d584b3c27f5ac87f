using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The loading screen on the loading-layer prefab: a tip and a bar that moves toward the progress
/// target (0..100) at the set rate, in whole bars per second, never backward. The layer hides
/// itself once the bar is full; LoadingScene resets it and shows it again.
/// </summary>
public class LoadingLayer : MonoBehaviour
{
    public Text tipText;
    public Image progressBar;

    private int target;
    private float rate = 1f;
    private float shown;

    public void resetProgress()
    {
        target = 0;
        shown = 0;
        progressBar.fillAmount = 0;
    }

    public void setMsg(string msg)
    {
        tipText.text = msg;
    }

    public void SetRate(float value)
    {
        rate = value;
    }

    public void progress(int value)
    {
        target = Mathf.Clamp(value, 0, 100);
    }

    void Update()
    {
        shown = Mathf.MoveTowards(shown, Mathf.Max(shown, target / 100f), rate * Time.deltaTime);
        progressBar.fillAmount = shown;
        if (shown >= 1f)
        {
            gameObject.SetActive(false);
        }
    }
}
