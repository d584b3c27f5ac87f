/*
 * Loads, once per run, a JSON table that maps lower-case asset paths to asset bundle names, and
 * answers lookups against it. The coroutine prefers a copy at the path FileUtils resolves and
 * falls back to StreamingAssets. BundleMgr waits on abMapLoaded before loading bundles and
 * resolves every asset path through GetAbNameByFileName.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LitJson;

public class AbMapFilesMgr
{
    /// <summary>
    /// 文件名对应bundle名称
    /// </summary>
    public static Dictionary<string, string> AbFilesMap = new Dictionary<string, string>();
    /// <summary>
    /// Set on both success and failure, so anything waiting on it, such as BundleMgr.LoadBundles,
    /// goes on even when the map stays empty.
    /// </summary>
    public static bool abMapLoaded = false;

    public static IEnumerator LoadAbMapCorountine()
    {
        if (abMapLoaded) yield break;

        //先动读取内部私有下的ab匹配文件
        string abMapFilePath = FileUtils.Instance.GetFullPath("abMap.json");
        if (FileUtils.Instance.ExistFile(abMapFilePath))
        {
            _l.l("abMap.json exist:{0}", abMapFilePath);
        }
        else 
        {
            abMapFilePath = Path.Combine(Application.streamingAssetsPath, "abMap.json");
        }
        
        // onloadData reports through callbacks; this flag keeps the coroutine alive until one of
        // them has run.
        bool loadFileFinished = false;
        yield return FileUtils.Instance.onloadData(abMapFilePath,
        (txt) =>
        {
            Debug.Log(string.Format("abMap.json load successfully:{0}", abMapFilePath));
            abMapLoaded = true;
            loadFileFinished = true;
            // Replaces the whole dictionary with the parsed content, so keys must appear in the
            // JSON exactly as callers will look them up after lower-casing.
            AbFilesMap = JsonMapper.ToObject<Dictionary<string, string>>(txt);
        },
        () =>
        {
            abMapLoaded = true;
            loadFileFinished = true;
            _l.e(string.Format("abMap.json load failed:{0}", abMapFilePath));
        });
        while (!loadFileFinished)
        {
            yield return new WaitForEndOfFrame();
        }
    }
    public static string GetAbNameByFileName(string fileName)
    {
        // On a miss this logs and returns an empty string, which then fails the m_bundles lookup
        // in BundleMgr, so the asset load there returns null.
        fileName = fileName.ToLower();  //所有关于AB名字和路径的全都统一转小写
        if (!AbFilesMap.ContainsKey(fileName))
        {
            Debug.LogError(string.Format("ab name for file {0} does not exist", fileName));
            return "";
        }
        return AbFilesMap[fileName];
    }

}
