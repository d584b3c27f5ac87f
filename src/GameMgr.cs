/*
 * Holds client-wide state in a lazily created singleton: run mode, platform code, channel and
 * device data, and the ordered resource search paths. The constructor reads the run mode from
 * Library/runMode.dat and picks the platform code. releaseScript is a coroutine that, in PACK
 * mode, compares the res.txt in StreamingAssets with the stamp saved in PlayerPrefs and unpacks
 * script.zip into the writable path when they differ. LoadScene and ActiveLoadScene split a scene
 * load into a load phase and a later activation through shared fields. Dispose tears down the
 * other managers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// In releaseScript the mode decides whether scripts are unpacked (PACK) or the step is skipped. In
/// InitSearchPath it decides which folder is searched.
/// </summary>
public enum ClientRunMode
{
    PACK = 0,  // 打包
    DEBUG = 1, // 编辑器下的预览运行模式
    DESIGN = 2,
}

public class GameMgr : IDisposable
{
    /// <summary>
    /// Static so that setRunMode can set it before any instance exists. It stays PACK, the default
    /// 0, unless runMode.dat names another mode.
    /// </summary>
    public static ClientRunMode ClientRunMode;

    /// <summary>
    /// Overwritten by releaseScript with the saved resTicks and, after a successful unpack, with
    /// the res.txt content.
    /// </summary>
    public string BuildTicks { get; set; }
    public int Platform { get; set; }
    public string Channel { get; set; }
    public string DeviceId { get; set; }
    public string CurrentUIScene { get; set; }

    public int releaseScriptCount { get; set; }

    public bool isReleaseScript { get; set; }

    private int currentProgress = 0;

    private GameMgr()
    {
        isReleaseScript = false;
        releaseScriptCount = 0;
        BuildTicks = "20190812101059123";
        SearchPaths = new List<string>();

        setRunMode();
        // Platform codes are 2 for Android, 1 for the iOS player and 3 for anything else, such as
        // the editor.
        if (Application.platform == RuntimePlatform.Android)
        {
            Platform = 2;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Platform = 1;
        }
        else
        {
            Platform = 3;
        }
        Input.multiTouchEnabled = false;
    }

    private static GameMgr s_instance;
    public static GameMgr Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new GameMgr();
            }
            return s_instance;
        }
    }

    public List<string> SearchPaths { get; set; }

    public void InitSearchPath()
    {
        // In PACK the writable path is added without a duplicate check; other modes add DataPath +
        // "Modular/" only once.
        if (ClientRunMode == ClientRunMode.PACK)
        {
            string writablePath = FileUtils.Instance.WritablePath;
            SearchPaths.Add(writablePath);
        }
        else
        {
            string path = FileUtils.Instance.DataPath + "Modular/";
            if (!SearchPaths.Contains(path))
            {
                SearchPaths.Add(path);
            }
        }
        foreach (var it in SearchPaths)
        {
            _l.l("search path:"+it);
        }
    }

    /// <summary>
    /// path is joined directly to the folder names, so it needs a trailing slash. For D:\game\ the
    /// list then starts with "D:/game/StreamingAssets/" and then "D:/game/Modular/". Each entry is
    /// removed first and reinserted at index 0, so the later insert ends up in front.
    /// </summary>
    public void InsertSearchPath(string path)
    {
        path = path.Replace("\\", "/");
        string path1 = path + "Modular/";
        if (SearchPaths.Contains(path1))
        {
            SearchPaths.Remove(path1);
        }
        SearchPaths.Insert(0, path1);
        path1 = path + "StreamingAssets/";
        if (SearchPaths.Contains(path1))
        {
            SearchPaths.Remove(path1);
        }
        SearchPaths.Insert(0, path1);
    }

	/// <summary>
	/// Reports progress through unzipPro and ends by passing a status to finishedAction: 1 for
	/// success or nothing to copy, 2 for a failed unzip, 3 when script.zip could not be loaded, and
	/// 4 when res.txt could not be loaded.
	/// </summary>
	public IEnumerator releaseScript(Action<string> msgAction, Action<double> unzipPro, Action<int> finishedAction, float waitTime)
    {
        isReleaseScript = true;
        if (waitTime>0)
        {
            yield return new WaitForSeconds(waitTime);
        }

        _l.l("=======================current run mode:{0}======================", ClientRunMode);

        if (ClientRunMode == ClientRunMode.PACK)
        {
            msgAction.Invoke("验证文件中。。。");
            string fileData = "";
            // resTicks holds the res.txt content saved after the last successful unpack. An empty
            // saved value differs from any non-empty res.txt and so forces a copy.
            string ticks = PlayerPrefs.GetString("resTicks", "");
            BuildTicks = ticks;
            Uri url = new Uri(Path.Combine(Application.streamingAssetsPath, "res.txt"));
            bool needCopy = false;
            bool loadTicksFinished = false;
            int finishedStatus = 0;
            yield return FileUtils.Instance.onloadData(url.AbsoluteUri, (txt) =>
            {
                fileData = txt;
                // An empty res.txt also forces a copy, so a build without a stamp unpacks on every
                // start.
                if (fileData != ticks || fileData == "")
                {
                    needCopy = true;
                }
                loadTicksFinished = true;
                finishedStatus = 1;
            }, () =>
            {
                loadTicksFinished = true;
                finishedStatus = 4;
            }
            );
            // onloadData reports through callbacks, so the coroutine waits frame by frame until
            // one of them sets the flag.
            while (!loadTicksFinished)
            {
                yield return new WaitForEndOfFrame();
            }
            if (needCopy)
            {
                if (Instance.releaseScriptCount>0)
                {
                    msgAction.Invoke("解压解压异常，正在重试中，请稍候。。。");
                }
                else
                {
                    msgAction.Invoke("正在解压文件中，请稍候。。。");
                }
                
                url = new Uri(Path.Combine(Application.streamingAssetsPath, "script.zip"));
                bool unzipFinished = false;
                yield return FileUtils.Instance.onloadData(url.AbsoluteUri, (path, bytes) =>
                {
                    _l.time("unzip", "start");
                    // Unpacking runs on its own thread so frames keep going. The coroutine below
                    // polls unzipFinished, while finishedStatus and BuildTicks are written from
                    // that thread.
                    new System.Threading.Thread(() =>
                    {
                        if (ZipUtil.unApk(bytes,
                        FileUtils.Instance.WritablePath + "script/",unzipPro))
                        {
                            _l.time("unzip", "end");
                            unzipPro.Invoke(1);
                            BuildTicks = fileData;
                            finishedStatus = 1;
                        }
                        else
                        {
                            finishedStatus = 2;
                        }
                        unzipFinished = true;
                    }).Start();

                }, () =>
                {
                    finishedStatus = 3;
                    unzipFinished = true;
                }
                );
                while (!unzipFinished)
                {
                    yield return new WaitForEndOfFrame();
                }
            }
            // Only status 1 records the new stamp. Any failure saves an empty stamp, so the next
            // run unpacks again.
            if (finishedStatus==1)
            {
                PlayerPrefs.SetString("resTicks", fileData);
            }
            else
            {
                PlayerPrefs.SetString("resTicks", "");
            }
            _l.l("releaseScript,finishedStatus:{0}", finishedStatus);
            finishedAction.Invoke(finishedStatus);
        }
        else
        {
            // Outside PACK mode, success is reported at once without reading res.txt or
            // script.zip.
            finishedAction.Invoke(1);
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Reports whole percents and prints only when the value changes: 0.451 and 0.459 both give 45,
    /// so 45 prints once.
    /// </summary>
    public void ResUnZipProgress(double progress)
    {
        int per = (int)(progress * 100);
        if (per != currentProgress)
        {
            currentProgress = per;
            _l.l("unzip index:{0}", currentProgress);
        }
    }

    /// <summary>
    /// Sets isReleaseScript and disposes the other managers in turn; the CollectMgr call clears its
    /// sender's running flag. LuaMgr.Dispose calls this method.
    /// </summary>
    public void Dispose()
    {
        _l.l("Dispose in GameMgr");
        isReleaseScript = true;
        DownloadMgr.Dispose();
        SchedulerMgr.Instance.Dispose();
        MessageMgr.Instance.Dispose();
        FileUtils.Instance.clearFilePath();
        NotifyCenter.Instance.Dispose();
        InstructionBrideg.Instance.Dispose();
        LogSender.Instance.Dispose();
        CollectMgr.Instance.Dispose();
    }

    /// <summary>
    /// 异步加载场景
    /// </summary>
    /// <param name="sceneName">场景名</param>
    /// <param name="progress">加载进度回调</param>
    public IEnumerator LoadScene(string sceneName, Action<float> progress)
    {
        // With allowSceneActivation false, Unity holds the load at 0.9 progress, meaning loaded
        // but not activated. The coroutine then reports 1 and exits, and the scene switches only
        // when ActiveLoadScene is called.
        _loadSceneAsyncOperation = SceneManager.LoadSceneAsync(sceneName);
        _loadSceneAsyncOperation.allowSceneActivation = false;
        _loadingProgressAction = progress;
        //等待场景加载完成
        while (!_loadSceneAsyncOperation.isDone)
        {
            _loadingProgressAction.Invoke(_loadSceneAsyncOperation.progress);
            if (_loadSceneAsyncOperation.progress >= 0.9f)
            {
                _loadingProgressAction.Invoke(1);
                _l.time("scene", "finished load");
                yield break;
            }
            yield return null;
        }
    }

    AsyncOperation _loadSceneAsyncOperation;
    Action<float> _loadingProgressAction;
    /// <summary>
    /// Does nothing unless LoadScene has started an operation. The new callback replaces the one
    /// LoadScene stored.
    /// </summary>
    public void ActiveLoadScene(Action<float> progress)
    {
        if (_loadSceneAsyncOperation != null)
        {
            _loadingProgressAction = progress;
            if (_loadSceneAsyncOperation.progress >= 0.9f)
            {
                _loadingProgressAction.Invoke(1);
            }
            _loadSceneAsyncOperation.allowSceneActivation = true;
        }
    }

    public static void setRunMode()
    {
        // The path is resolved against the process working directory. The file content must equal
        // PACK, DEBUG or DESIGN exactly, with no trimming, or the mode is left unchanged.
        string path = Path.GetFullPath(".");
        path = path.Replace("\\", "/");
        path = path + "/Library/runMode.dat";
        if (File.Exists(path))
        {
            string content = File.ReadAllText(path);
            if (!string.IsNullOrEmpty(content))
            {
                if ("PACK" == content)
                {
                    ClientRunMode = ClientRunMode.PACK;
                }
                else if ("DEBUG" == content)
                {
                    _l.isPrint = true;
                    ClientRunMode = ClientRunMode.DEBUG;
                }
                else if ("DESIGN" == content)
                {
                    _l.isPrint = true;
                    ClientRunMode = ClientRunMode.DESIGN;
                }
            }
        }
    }


}
