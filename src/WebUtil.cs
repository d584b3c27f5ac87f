/*
 * Starts HTTP downloads from static calls and hands the results back to Lua. Each Request method
 * checks the url and the callback, wraps both callbacks in a RequestEvent and starts a coroutine
 * on the shared Instance. The coroutine can also start a progress coroutine, then sends the
 * request and waits for it to finish. Dispose turns the finished request into an error string, or
 * null on success. The callback then builds a Lua table that holds the result under a key for its
 * type, plus "error", and passes the table to the Lua action.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using XLua;

/// <summary>
/// 网络 请求 工具
/// HTTP请求类型
///  GET
///  POST
///  PUT
///  HEAD
///  DELETE
///  OPTIONS
/// </summary>
[LuaCallCSharp(GenFlag.No)]
public class WebUtil : MonoBehaviour
{
    private static WebUtil instance;
    /// <summary>
    /// Created on first use as a new GameObject kept across scene loads, so every download runs as a
    /// coroutine on this one host.
    /// </summary>
    private static WebUtil Instance
    {
        get
        {
            // Unity's == treats a destroyed component as null, so a host destroyed elsewhere is
            // replaced here by a new one.
            if (instance == null)
            {
                instance = new GameObject("WebUtil").AddComponent<WebUtil>();
                // Without this, the next scene load would destroy the host and every download
                // coroutine running on it.
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    public static void OpenBrowserUrl(string url)
    {
        // The url goes straight to Application.OpenURL and is not checked here.
        Application.OpenURL(url);
    }

    /// <summary>
    /// Returns true when the request is rejected (null or empty url, or null action) and nothing
    /// starts. Returns false when a download coroutine has started and action will be called later.
    /// Every Request method follows this rule.
    /// </summary>
    public static bool RequestText(string url, Action<LuaTable> action, Action<float> downloadProgress)
    {
        if (IsNull(url, action))
        {
            return true;
        }
        RequestEvent re = new RequestEvent
        {
            action = action,
            downloadProgress = downloadProgress
        };
        // The coroutine runs on Instance so it outlives scene loads. A null downloadProgress is
        // simply not reported.
        Instance.StartCoroutine(Instance.DownloadTextIEnumerator(url, "GET", re));
        return false;
    }

    public static bool RequestData(string url, Action<LuaTable> action, Action<float> downloadProgress)
    {
        if (IsNull(url, action))
        {
            return true;
        }
        RequestEvent re = new RequestEvent
        {
            action = action,
            downloadProgress = downloadProgress
        };
        // Same flow as RequestText, but the Lua table gets the raw body bytes under "data".
        Instance.StartCoroutine(Instance.DownloadDataIEnumerator(url, "GET", re));

        return false;
    }

    public static bool RequestFile(string url, string savePath, Action<LuaTable> action, Action<float> downloadProgress)
    {
        if (IsNull(url, action))
        {
            return true;
        }
        RequestEvent re = new RequestEvent
        {
            action = action,
            downloadProgress = downloadProgress
        };

        // DownloadHandlerFile streams the body straight into savePath, so the callback table holds
        // only "error".
        Instance.StartCoroutine(Instance.DownloadFileIEnumerator(url, savePath, "GET", re));
        return false;
    }

    public static bool RequestSprite(string url, Action<LuaTable> action, Action<float> downloadProgress)
    {
        if (IsNull(url, action))
        {
            return true;
        }
        RequestEvent re = new RequestEvent
        {
            action = action,
            downloadProgress = downloadProgress
        };
        // The table gets a Sprite built from the downloaded texture, the raw bytes and "error".
        Instance.StartCoroutine(Instance.DownloadSpriteIEnumerator(url, "GET", re));
        return false;
    }

    public static bool RequestAssetBundle(string url, Action<LuaTable> action, Action<float> downloadProgress)
    {
        if (IsNull(url, action))
        {
            return true;
        }
        RequestEvent re = new RequestEvent
        {
            action = action,
            downloadProgress = downloadProgress
        };

        // The table gets the loaded bundle under "assetBundle", or null if loading failed.
        Instance.StartCoroutine(Instance.DownloadAssetBundleIEnumerator(url, "GET", re));
        return false;
    }

    public static bool RequestAudioClip(string url, Action<LuaTable> action, Action<float> downloadProgress)
    {
        if (IsNull(url, action))
        {
            return true;
        }

        RequestEvent re = new RequestEvent
        {
            action = action,
            downloadProgress = downloadProgress
        };

        // The audio type follows the url's extension: ogg, wav, else AUDIOQUEUE.
        AudioType audioType = url.EndsWith(".ogg") ? AudioType.OGGVORBIS : url.EndsWith(".wav") ? AudioType.WAV : AudioType.AUDIOQUEUE;
        // EndsWith is case-sensitive, so "clip.OGG" and "song.mp3" both fall through to
        // AUDIOQUEUE. Unlike the other Request methods, audio has no method argument and always
        // uses GET.
        Instance.StartCoroutine(Instance.DownloadAudioClipIEnumerator(url, audioType, re));
        return false;
    }

    //============ download ============

    /// <summary> 下载文字 </summary>
    private IEnumerator DownloadTextIEnumerator(string url, string method, RequestEvent requestEvent)
    {
        // The method string is passed as given. With DownloadHandlerBuffer the whole body is kept
        // in memory.
        UnityWebRequest request = new UnityWebRequest(url, method);
        request.downloadHandler = new DownloadHandlerBuffer();
        if (null != requestEvent.downloadProgress)
        {
            // Runs alongside on the same host and reports progress once per frame until the
            // request is done.
            StartCoroutine(DownloadProgress(request, requestEvent.downloadProgress));
        }
        // Yields until the request finishes, whether it succeeded or failed, so Dispose always
        // gets a completed request.
        yield return request.SendWebRequest();

        // The lambda runs inside Dispose with msg null on success or an error text. The text field
        // is set in both cases.
        Dispose(request, msg =>
        {
            // The table is created in the environment held by LuaMgr.Instance.Env and passed to
            // the Lua action.
            LuaTable lt = LuaMgr.Instance.Env.NewTable();
            lt.Set("text", request.downloadHandler.text);
            lt.Set("error", msg);
            requestEvent.action(lt);
        });
    }

    /// <summary> 下载数据 </summary>
    private IEnumerator DownloadDataIEnumerator(string url, string method, RequestEvent requestEvent)
    {
        UnityWebRequest request = new UnityWebRequest(url, method);
        request.downloadHandler = new DownloadHandlerBuffer();
        if (null != requestEvent.downloadProgress)
        {
            StartCoroutine(DownloadProgress(request, requestEvent.downloadProgress));
        }
        yield return request.SendWebRequest();

        Dispose(request, msg =>
        {
            LuaTable lt = LuaMgr.Instance.Env.NewTable();
            byte[] data = request.downloadHandler.data;
            // A null buffer becomes an empty array, so Lua always gets a byte array under "data".
            if (_v.isNull(data))
            {
                data = new byte[0];
            }
            lt.Set("data", data);
            lt.Set("error", msg);
            requestEvent.action(lt);
        });
    }

    /// <summary> 下载文件 </summary>
    private IEnumerator DownloadFileIEnumerator(string url, string savePath, string method, RequestEvent requestEvent)
    {
        UnityWebRequest request = new UnityWebRequest(url, method);
        // The handler writes into savePath as data arrives.
        request.downloadHandler = new DownloadHandlerFile(savePath);
        if (null != requestEvent.downloadProgress)
        {
            StartCoroutine(DownloadProgress(request, requestEvent.downloadProgress));
        }

        yield return request.SendWebRequest();

        Dispose(request, msg =>
        {
            LuaTable lt = LuaMgr.Instance.Env.NewTable();
            lt.Set("error", msg);
            requestEvent.action(lt);
        });
    }

    /// <summary> 下载Texture2D </summary>
    private IEnumerator DownloadSpriteIEnumerator(string url, string method, RequestEvent requestEvent)
    {
        UnityWebRequest request = new UnityWebRequest(url, method);
        //如果是图片的话 可以取到 texture2D 如果不是图片 返回的texture2D是null
        DownloadHandlerTexture texDl = new DownloadHandlerTexture(true);
        // Passing true keeps the texture readable, so its pixels stay reachable from script.
        request.downloadHandler = texDl;
        if (null != requestEvent.downloadProgress)
        {
            StartCoroutine(DownloadProgress(request, requestEvent.downloadProgress));
        }
        yield return request.SendWebRequest();


        Dispose(request, msg =>
        {
            Texture2D tex = texDl.texture;
            LuaTable lt = LuaMgr.Instance.Env.NewTable();
            // The sprite covers the whole texture, with its pivot at the bottom-left and 1 pixel
            // per world unit.
            // No texture (a failed request or no image) gives no sprite.
            Sprite sp = tex == null ? null : Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero, 1f);
            lt.Set("sprite", sp);
            // The raw image bytes go to Lua next to the sprite.
            lt.Set("data", texDl.data);
            lt.Set("error", msg);
            requestEvent.action(lt);
        });
    }

    /// <summary> 下载Resources </summary>
    private IEnumerator DownloadAssetBundleIEnumerator(string url, string method, RequestEvent requestEvent)
    {
        UnityWebRequest request = new UnityWebRequest(url, method);
        // A crc of 0 turns off the CRC check. request.url is the url given to the constructor.
        DownloadHandlerAssetBundle handler = new DownloadHandlerAssetBundle(request.url, 0);
        request.downloadHandler = handler;
        if (null != requestEvent.downloadProgress)
        {
            StartCoroutine(DownloadProgress(request, requestEvent.downloadProgress));
        }
        yield return request.SendWebRequest();

        Dispose(request, msg =>
        {
            LuaTable lt = LuaMgr.Instance.Env.NewTable();
            // assetBundle is whatever the handler holds after the request and is read even on
            // failure.
            lt.Set("assetBundle", handler.assetBundle);
            lt.Set("error", msg);
            requestEvent.action(lt);
        });
    }

    private IEnumerator DownloadAudioClipIEnumerator(string url, AudioType audioType, RequestEvent requestEvent)
    {
        // GetAudioClip builds a GET request with its own audio download handler, so no handler is
        // set here.
        UnityWebRequest request = UnityWebRequestMultimedia.GetAudioClip(url, audioType);
        if (null != requestEvent.downloadProgress)
        {
            StartCoroutine(DownloadProgress(request, requestEvent.downloadProgress));
        }
        yield return request.SendWebRequest();

        Dispose(request, msg =>
        {

            LuaTable lt = LuaMgr.Instance.Env.NewTable();
            // GetContent reads the clip from the request's audio handler.
            lt.Set("audio", DownloadHandlerAudioClip.GetContent(request));
            lt.Set("error", msg);
            requestEvent.action(lt);
        });
    }
    // ============ private ================

    //下载进度 
    private IEnumerator DownloadProgress(UnityWebRequest request, Action<float> action)
    {
        // Each pass waits a frame and then reports. The frame in which the request finishes still
        // gets one report before the loop ends.
        while (!request.isDone)
        {
            yield return null;
            action(request.downloadProgress);
        }
        // Reached only once isDone is true, after the last progress report.
        request.Abort();
        Resources.UnloadUnusedAssets();
    }

    private void Dispose(UnityWebRequest request, Action<string> callBack)
    {
        // Transport failures and error responses flagged by Unity are logged and reported with
        // Unity's error text. No further code checks run for them.
        if (request.isHttpError || request.isNetworkError)
        {
            // Goes through _l.l, so nothing appears unless _l.isPrint is set.
            _l.l($"url [ {request.url} ]\n error [ {request.error} ]");
            callBack(request.error);
            return;
        }
        long responseCode = request.responseCode; //响应码
        // Any code with no error flag calls back with success: 200, any other 2xx, or 0 for a local
        // file or packaged path.
        switch (responseCode)
        {
            case 200: //HTTP_OK:
            default:
                callBack(null);
                break;
            case 404: //HTTP_NOT_FOUND:
                callBack("error404");
                break;
            case 500: //HTTP_INTERNAL_SERVER_ERROR:
                callBack("error500");
                break;
        }
    }

    /// <summary>
    /// Shared guard for every Request method; true means reject. The warning goes through _l.w, so
    /// it stays silent unless logging is on.
    /// </summary>
    private static bool IsNull(string url, object action)
    {
        if (string.IsNullOrEmpty(url) || null == action)
        {
            _l.w("Can't be empty");
            return true;
        }
        return false;
    }
    /// <summary>
    /// Carries the two callbacks from a Request method into its download coroutine.
    /// downloadProgress may be null; IsNull has already checked that action is not null.
    /// </summary>
    public class RequestEvent
    {
        public Action<float> downloadProgress;
        public Action<LuaTable> action;
    }
}
