/*
 * Sets this RectTransform's width from how many children are active: zero for one or none,
 * otherwise (active count − 1) × (first child's width + layout spacing). It runs once on Start and
 * can be called again after children are toggled.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageWaveInfoAutoFitWidth : MonoBehaviour
{
    private HorizontalLayoutGroup _horizontalLayoutGroup;
    private RectTransform _rectTrans;

    private void Awake()
    {
        _horizontalLayoutGroup=GetComponent<HorizontalLayoutGroup>();
        _rectTrans=GetComponent<RectTransform>();
    }
    void Start()
    {
        AutoFit();
    }

    public void AutoFit()
    {
        int cntRightNow =0;
        for(int i=0;i<this.transform.childCount;i++)
        {
            if(this.transform.GetChild(i).gameObject.activeInHierarchy)
            {
                cntRightNow++;
            }
        }
        if(cntRightNow<=1)
        {
            _rectTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,0);
        }
        else
        {
            float rectTransWidth=this.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta.x;
            // Example: 4 active children 100 wide with spacing 10 give 3 × 110 = 330. The width
            // comes from child 0 even when it is inactive.
            float setLength=(cntRightNow-1)*(rectTransWidth+_horizontalLayoutGroup.spacing);
            _rectTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,setLength);
        }
    }
}
