/*
 * Drives a fill-image health bar: Init sets the fill instantly, UpdateHP tweens it over 0.2 s with
 * DOTween, and Show and Hide toggle the image's parent object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace MergeWeapons
{
    public class HPBar : MonoBehaviour
    {
        public Image hpImage;

        public void Init(float hpPercent)
        {
            hpImage.fillAmount = hpPercent;
        }

        public void UpdateHP(float hpPercent)
        {
            hpImage.DOFillAmount(hpPercent, .2f);   
        }
        
        public void Show()
        {
            hpImage.transform.parent.gameObject.SetActive(true);         
        }
        
        public void Hide()
        {
            hpImage.transform.parent.gameObject.SetActive(false);         
        }
    }
}
