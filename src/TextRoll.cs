/*
 * Cycles queued strings through two Text objects with a looping DOTween sequence that slides one
 * line out while the other slides in. Start caches the Text and RectTransform of both TextArray
 * entries, and reCreateTween reads their positions, so Start must run before InitTweenInfo or
 * AddToShow. The queue keeps at most _nMax strings, dropping the oldest; showing a string moves it
 * from front to back instead of removing it.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using XLua;

[LuaCallCSharp(XLua.GenFlag.No)]
public class TextRoll : MonoBehaviour
{
    [SerializeField]
    public GameObject[] TextArray = new GameObject[2];

    private Text[] arrText = new Text[2];
    private RectTransform[] arrRect = new RectTransform[2];
    private Queue<string> txtQueue = new Queue<string>();
    private Sequence seq;

    private int _nMax = 20;
    private float _timeInterval = 2f;//动画切换时间

    float _timeAnimation = 0.5f;//动画时间

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < 2; i++)
        {
            arrText[i] = TextArray[i].GetComponent<Text>();
            arrRect[i] = TextArray[i].GetComponent<RectTransform>();
        }
    }
    public void InitTweenInfo(float timeInterval, float timeAnimation, int nMax = 20)
    {
        _timeInterval = timeInterval;
        _timeAnimation = timeAnimation;
        _nMax = nMax;
        // Timings only apply if the sequence is not built yet; a later call leaves an existing
        // sequence unchanged.
        if (seq == null)
        {
            reCreateTween();
        }
    }

    public void AddToShow(string str)
    {
        txtQueue.Enqueue(str);
        if (txtQueue.Count > _nMax)
        {
            txtQueue.Dequeue();
        }
        if (seq == null)
        {
            reCreateTween();
        }
        // The first string starts playback, and both texts receive that same string because the
        // queue holds only that one entry.
        if (txtQueue.Count == 1)
        {
            ChangeText(0);
            ChangeText(1);
            seq.Play();
        }
    }

    private void reCreateTween()
    {
        seq = DG.Tweening.DOTween.Sequence();
        seq.SetLoops(-1);
        seq.SetAutoKill(false);
        seq.Pause();
        // dis is the vertical gap from the second text to the first; each half-cycle moves one
        // text to dis and the other to 0, then snaps the departed one to -dis to enter next.
        var dis = (arrRect[0].localPosition.y - arrRect[1].localPosition.y);
        Debug.Log(dis);
        Debug.Log((arrRect[0].position.y));
        seq.Append(arrRect[0].DOLocalMoveY(dis, _timeAnimation));
        seq.Join(arrRect[1].DOLocalMoveY(0, _timeAnimation));
        // The text that just moved out gets the next queued string before it snaps back to its
        // starting place.
        seq.AppendCallback(OnText1Done);
        seq.Append(arrRect[0].DOLocalMoveY(-dis, 0));
        seq.AppendInterval(_timeInterval);

        seq.Append(arrRect[0].DOLocalMoveY(0, _timeAnimation));
        seq.Join(arrRect[1].DOLocalMoveY(dis, _timeAnimation));
        seq.AppendCallback(OnText2Done);
        seq.Append(arrRect[1].DOLocalMoveY(-dis, 0));
        seq.AppendInterval(_timeInterval);

    }
    private void OnText1Done()
    {
        ChangeText(0);
    }
    private void OnText2Done()
    {
        ChangeText(1);
    }

    private void ChangeText(int index)
    {
        string str = txtQueue.Dequeue();
        arrText[index].text = str;
        txtQueue.Enqueue(str);
    }
}
