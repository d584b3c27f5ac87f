/*
 * Plays a DOTween sequence that flashes the images in objs one after another, lighting each then
 * hiding it, and ends with one image left visible; the DisableTween animations are paused during
 * the roll and resumed at the end, after which the callback from StartRoll runs.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using XLua;

[LuaCallCSharp]
public class FreePhoneRoll : MonoBehaviour
{
    [SerializeField]
    public GameObject[] objs;

    [CSharpCallLua]
    public delegate void OnDotweenOver();
    [SerializeField]
    public DOTweenAnimation[] DisableTween;
    private event OnDotweenOver onTweenOver = null;

    private int nIndexNow = 0;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnClick()
    {
    }

    void OnComplete()
    {
        Debug.Log(string.Format("FreePhoneRoll end."));

        for (int i = 0; DisableTween != null && i < DisableTween.Length;i++)
        {
            DisableTween[i].DOPlay();
        }

        // The onComplete passed to StartRoll must not be null, since the event is invoked
        // directly.
        onTweenOver();
    }

    public void StartRoll(int nIndex, OnDotweenOver onComplete)
    {
        for (int i = 0; DisableTween != null && i < DisableTween.Length; i++)
        {
            DisableTween[i].DOPause();
        }

        onTweenOver = onComplete;
        objs[nIndexNow].transform.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

        Sequence s = DOTween.Sequence();

        for (int i = 0; i < objs.Length; i++)
        {
            s.Append(objs[i].transform.GetComponent<Image>().DOFade(1.0f, 0.8f - i * 0.1f));
            s.Append(objs[i].transform.GetComponent<Image>().DOFade(0.0f, 0.0f));
        }

        for (int i = 0; i < objs.Length; i++)
        {
            s.Append(objs[i].transform.GetComponent<Image>().DOFade(1.0f, 0.1f));
            s.Append(objs[i].transform.GetComponent<Image>().DOFade(0.0f, 0.0f));
        }

        // The last pass runs objs.Length + nIndex steps, each longer than the one before, and
        // skips the final fade-out; with 5 images and nIndex 2 it ends on objs[1].
        for (int i = 0; i < objs.Length + nIndex; i++)
        {
            int sum = objs.Length + nIndex;
            float fLeftSpace = 0.8f / (objs.Length + nIndex);
            s.Append(objs[i % objs.Length].transform.GetComponent<Image>().DOFade(1.0f, 0.1f + fLeftSpace * i));

            if (i < sum - 1)
            {
                s.Append(objs[i % objs.Length].transform.GetComponent<Image>().DOFade(0.0f, 0.0f));
            }
        }

        // Matches the image left lit only when nIndex is from 1 to objs.Length; the next StartRoll
        // hides that image.
        nIndexNow = nIndex - 1;

        s.onComplete = OnComplete;
        s.Play();
    }
}
