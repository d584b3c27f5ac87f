/*
 * Shows a remote image on the attached Image, caching sprites in memory and PNG files under
 * persistentDataPath/ImageCache, both keyed by the URL's CRC-32. SetAsyncImage tries memory, then
 * disk, then the network; each coroutine stores its sprite in the map but applies it only if it
 * still matches the latest request, so a slower earlier request cannot overwrite a newer one.
 * Start must run before SetAsyncImage, because it captures the Image and its default sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.IO;

[XLua.LuaCallCSharp]
[RequireComponent(typeof(Image))]
public class AsyncImageDownload : MonoBehaviour
{
    /// <summary>
    /// Static, so sprites are shared by every instance and outlive any one component.
    /// </summary>
    static Dictionary<int,Sprite> mapSprite = new Dictionary<int, Sprite>();

    public string path
    {
        get { return Application.persistentDataPath + "/ImageCache/"; }
    }

    Image image;
    Sprite spriteDefault;

    int codeNow; //当前图片

    // Start is called before the first frame update
    void Start()
    {
        image = GetComponent<Image>();
        spriteDefault = image.sprite;

        if(!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetAsyncImage(string url)
    {
        if(url == null || url.Trim() == "")
        {
            // Blank or whitespace URLs restore the sprite captured in Start.
            image.sprite = spriteDefault;
            return;
        }

        // CRC-32, as string.GetHashCode differs from run to run on .NET and the disk cache must outlive a run.
        int code = (int)CrcUtil.Crc32(url);
        codeNow = code;

        if(mapSprite.ContainsKey(code))
        {
            image.sprite = mapSprite[code];
        }
        else if(File.Exists(path + code))
        {
            StartCoroutine(LoadLocalImage(code));
        }
        else
        {
            StartCoroutine(DownloadImage(url));
        }
    }

    IEnumerator LoadLocalImage(int code)
    {
        string localUrl = "file:///"+ path + code;
        Debug.Log("getting local image:" + localUrl);
        WWW www = new WWW(localUrl);
        yield return www;

        Texture2D tex = www.texture;
        www.Dispose();
        Sprite sp = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));

        if(codeNow == code)
        {
            image.sprite = sp;
        }

        mapSprite[code] = sp;
    }

    IEnumerator DownloadImage(string url)
    {
        using (UnityWebRequest www = UnityWebRequestTexture.GetTexture(url))
        {
            yield return www.SendWebRequest();

            if(www.isNetworkError || www.isHttpError)
            {
                // A failed request only logs: nothing is cached, so the next call with this URL
                // downloads again.
                Debug.Log(www.error);
            }
            else
            {
                Texture2D tex = DownloadHandlerTexture.GetContent(www);
                byte[] data = tex.EncodeToPNG();
                // The cache file has no extension, and CRC values above int.MaxValue become
                // negative names.
                File.WriteAllBytes(path + (int)CrcUtil.Crc32(url), data);


                Sprite sp = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));

                if(codeNow == (int)CrcUtil.Crc32(url))
                {
                    image.sprite = sp;
                }

                mapSprite[(int)CrcUtil.Crc32(url)] = sp;
            }
        }
    }

}
