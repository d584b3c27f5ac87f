/*
 * Encodes a string into a QR texture and shows it on every assigned RawImage. AsyncCreate creates
 * the encoder on first use, ignores requests while one is still encoding, and starts a coroutine
 * that polls the encoder.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using XLua;
[LuaCallCSharp(XLua.GenFlag.No)]
public class QRCodeManager : MonoBehaviour
{
    private QRCodeTool _qrTool;
    [SerializeField] public Vector2Int _size = new Vector2Int(512, 512);
    [SerializeField] public RawImage[] rawImage;
    void Start()
    {
        
    }
    public void AsyncCreate(string code, string savePath)
    {
        if(_qrTool==null){
            _qrTool=new QRCodeTool();
        }
        if (!_qrTool.isEncodeing())
        {
            _qrTool.EncodeQRCode(code,_size);
            StartCoroutine(getQRCode());
        }
    }
    IEnumerator getQRCode()
    {
        while (true)
        {
            // Checked once per frame; the coroutine ends as soon as a non-null image appears.
            if (_qrTool.GetQRimage() != null)
            {
                Texture2D img = _qrTool.GetQRimage();
                for (var i = 0; i < rawImage.Length; i++) {
                    rawImage[i].texture=img;
                }
                break;
            }
            yield return null;
        }
    }
}
