/*
 * Once at start, on screens taller than the design aspect ratio, stretches the bottom offset by
 * the ratio of screen aspect to design aspect.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoResizeScrollView : MonoBehaviour {

	// Use this for initialization
	void Start () {
		float scale = (float)Screen.height/(float)Screen.width;
		float designScale = (float)ScreenMgr.DESIGN_SCREEN_ASPECT_RATIO_Y/(float)ScreenMgr.DESIGN_SCREEN_ASPECT_RATIO_X;
		
		if(scale>designScale)
		{
			var rectTrans = GetComponent<RectTransform>();
			rectTrans.offsetMin = new Vector2(rectTrans.offsetMin.x,rectTrans.offsetMin.y*scale/designScale);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
