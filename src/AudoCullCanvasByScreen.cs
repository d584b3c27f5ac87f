/*
 * Each frame narrows the canvas width by how far the canvas sits right of the world origin,
 * converted to reference pixels.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudoCullCanvasByScreen : MonoBehaviour
{
    private RectTransform _canvasRectTrans;
    private CanvasScaler _canvasScaler;
    private float _originalSizeDeltaX;
    
    public int ReferenceResolutionHalfX = 375;

    private void Awake()
    {
        _canvasScaler = GetComponent<CanvasScaler>();
        _canvasRectTrans = GetComponent<RectTransform>();
        _originalSizeDeltaX = _canvasRectTrans.sizeDelta.x;
    }
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        float offsetXPixel = transform.position.x * _canvasScaler.referencePixelsPerUnit;

        // Clamped to between 0 and the width at Awake: with ReferenceResolutionHalfX 375, x = 1
        // and 100 pixels per unit, the width becomes 275 if the original was at least that.
        float newSizeDelta = ReferenceResolutionHalfX - offsetXPixel;
        newSizeDelta = Mathf.Max(newSizeDelta, 0);
        newSizeDelta = Mathf.Min(_originalSizeDeltaX, newSizeDelta);
        
        _canvasRectTrans.sizeDelta = new Vector2(newSizeDelta, _canvasRectTrans.sizeDelta.y);
    }
}
