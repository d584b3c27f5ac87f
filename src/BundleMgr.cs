/*
 * A singleton that loads asset bundles from disk, keeps them in m_bundles by bundle name and loads
 * typed assets from them. Asset getters lower-case the path, ask AbMapFilesMgr which bundle holds
 * it, and succeed only if that bundle was loaded earlier through LoadBundle or LoadBundles; no
 * getter loads a bundle on demand. In DESIGN run mode no bundles are read: load calls just report
 * completion and getters return null. Names passed to AddDotUnloadBundle survive UnLoadAllBundle
 * but not UnloadBundle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Debug = UnityEngine.Debug;

public sealed class BundleMgr
{
    private static string Assets_Modular = "Assets/Modular/";
    private static BundleMgr s_instance = null;

    private bool verifyAbType;
    private bool usedDesc;

    /// <summary>
    /// Loaded bundles, keyed by the name callers pass; a name is added only after its file load has
    /// finished.
    /// </summary>
    private Dictionary<string, AbObject> m_bundles = new Dictionary<string, AbObject>();

    /// <summary>同一个ab包 可能会有 连续下载 所以 先加入到列表 防止意外</summary>
    private Dictionary<string, Action> m_prebundles = new Dictionary<string, Action>();

    /// <summary>ab缓存文件名</summary>
    private Dictionary<string, string> _abFileNames = new Dictionary<string, string>();

    /// <summary>不会被释放的包</summary>
    private HashSet<string> dontUnloadBundles = new HashSet<string>();

    private BundleMgr()
    {
        // Runs once, when Instance first creates the singleton, before any bundle can be loaded.
        CEnc.SetKey(API.GetKey());
    }
    public static BundleMgr Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new BundleMgr();
            }
            return s_instance;
        }
    }
    public void AddDotUnloadBundle(string bundleName)
    {

        if (dontUnloadBundles.Contains(bundleName)) return;
        dontUnloadBundles.Add(bundleName);
    }


    /// <summary>
    /// Waits for the file map, then loads the named bundles one after another, calling process with
    /// a running count and finished once at the end; with three names process receives 1, 2 and 3
    /// whether each bundle was already loaded or not.
    /// </summary>
    public IEnumerator LoadBundles(string[] assetBundleName, Action<int> process, Action finished)
    {
        while (!AbMapFilesMgr.abMapLoaded)
        {
            yield return new WaitForEndOfFrame();
        }
        int count = 1;
        if (GameMgr.ClientRunMode == ClientRunMode.DESIGN)
        {
            foreach (string it in assetBundleName)
            {
                process(count++);
            }
            finished();
            yield return new WaitForEndOfFrame();
        }
        else
        {
            foreach (string it in assetBundleName)
            {
                if (m_bundles.ContainsKey(it))
                {
                    process(count++);
                }
                else
                {
                    // count++ sits inside the callback, so it advances only when onLoadBundle runs
                    // the handler. If that name is already loading, onLoadBundle swaps in this
                    // handler and returns at once, and the count arrives when the earlier load
                    // finishes.
                    yield return onLoadBundle(it, () => { process(count++); });
                }
            }
            finished();
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// The callback form: cached bundles and DESIGN mode run the callback at once, and anything
    /// else is loaded on a coroutine started through LuaMgr.Instance.
    /// </summary>
    public void LoadBundle(string assetBundleName, Action callback)
    {
        if (GameMgr.ClientRunMode == ClientRunMode.DESIGN)
        {
            if (_v.isNotNull(callback))
            {
                callback();
                return;
            }
        }
        else if (m_bundles.ContainsKey(assetBundleName))
        {
            //如果已经加载了 调用回调函数 操作对象
            if (_v.isNotNull(callback))
            {
                callback();
                return;
            }
        }
        else
        {
            LuaMgr.Instance.StartCoroutine(onLoadBundle(assetBundleName, callback));
        }
    }
    /// <summary>
    /// The form to yield on, with no callback; it returns at once in DESIGN mode or when the bundle
    /// is already loaded.
    /// </summary>
    public IEnumerator LoadBundle(string assetBundleName)
    {
        if (GameMgr.ClientRunMode == ClientRunMode.DESIGN)
        {
            yield break;
        }
        else if (m_bundles.ContainsKey(assetBundleName))
        {
            yield break;
        }
        yield return onLoadBundle(assetBundleName, () => { });
    }
    /// <summary>
    /// m_prebundles holds one handler per name being loaded. A second request for the same name
    /// overwrites that handler and exits, so when the first load finishes only the most recent
    /// handler runs and the earlier one is never called.
    /// </summary>
    protected IEnumerator onLoadBundle(string name, Action handler)
    {
        Stopwatch stopwatch = new Stopwatch();
        stopwatch.Start();
        if (this.m_prebundles.ContainsKey(name))
        {
            this.m_prebundles[name] = handler;
            _l.e("preloadBundle 正在加载中!" + name);
            yield break;
        }
        else
        {
            this.m_prebundles.Add(name, handler);
        }

        // A name already in m_bundles skips the file load, and only its handler runs.
        if (!this.m_bundles.ContainsKey(name))
        {
            AbObject bundle = new AbObject();
            string shortPath = name;
            if (_abFileNames.ContainsKey(name))
            {
                shortPath = _abFileNames[name];
            }
            else if (GameMgr.ClientRunMode == ClientRunMode.PACK)
            {
                // In PACK mode a name such as ui/main becomes ui_main, then its MD5 plus .abc, and
                // the result is cached. In other modes the name is used as the file name unchanged
                // and nothing is cached.
                shortPath = name.Replace("/", "_");
                shortPath = Md5Util.GetFromString(shortPath) + ".abc";//这里的后缀命名一定要选择 不会因为文件更改而产生相应的变化
                _abFileNames.Add(name, shortPath);
            }
            // Bundle files live under resdata/, first looked for at the FileUtils path and
            // otherwise in StreamingAssets.
            shortPath = "resdata/" + shortPath;
            string fullPath = FileUtils.Instance.GetFullPath(shortPath);
            AssetBundle ab = null;
            if (FileUtils.Instance.ExistFile(fullPath))
            {
                _l.l("src:{0},virt dir:{1}", name, fullPath);
            }
            else
            {
                fullPath = Path.Combine(Application.streamingAssetsPath, shortPath);
                _l.l("src:{0},virt dir:{1}", name, fullPath);
            }

            AssetBundleCreateRequest abcr = AssetBundle.LoadFromFileAsync(fullPath);
            yield return abcr;
            // If the file cannot be loaded, assetBundle is null, yet the name is still recorded
            // and the handler still runs.
            ab = abcr.assetBundle;
            bundle.Name = name;
            bundle.Put(ab);
            _l.l("add ab:{0}", name);
            this.m_bundles.Add(name, bundle);
        }

        // Read again because a duplicate request during the yield may have replaced the handler.
        handler = this.m_prebundles[name];
        this.m_prebundles.Remove(name);
        handler();
    }

    public GameObject LoadPrefab(string prefabName)
    {
        if (GameMgr.ClientRunMode != ClientRunMode.DESIGN)
        {
            // The lower-cased name is also the asset name passed to the bundle, so it must match
            // the map key in full.
            prefabName = prefabName.ToLower();    //所有关于AB名字和路径的全都统一转小写
            string bundleName = AbMapFilesMgr.GetAbNameByFileName(prefabName);
            if (this.m_bundles.ContainsKey(bundleName))
            {
                // Null comes back in DESIGN mode, when the bundle is not loaded, or when the asset
                // is missing.
                return this.m_bundles[bundleName].LoadAsset<GameObject>(prefabName);
            }
        }
        return null;
    }
    public Sprite LoadSprite(string path)
    {
        if (_v.isEmpty(path))
        {
            _l.e("LoadSprite, path is empty. path:" + path);
            return null;
        }
        // Relative paths gain the prefix before lower-casing, so ui/icon.png is looked up as
        // assets/ui/icon.png.
        if (!path.StartsWith("Assets"))
        {
            path = "Assets/" + path;
        }
        if (GameMgr.ClientRunMode == ClientRunMode.DESIGN)
        {
            return null;
        }
        else
        {
            Stopwatch st = new Stopwatch();
            st.Start();
            string bundlename = "";
            path = path.ToLower();    //所有关于AB名字和路径的全都统一转小写
            bundlename = AbMapFilesMgr.GetAbNameByFileName(path);
            AbObject bundle = null;
            if (this.m_bundles.ContainsKey(bundlename))
            {
                bundle = this.m_bundles[bundlename];
            }
            if (bundle == null)
            {
                _l.e("LoadSprite, bundle not find :" + bundlename + ",image:" + path);
                return null;
            }
            Sprite sprite = bundle.LoadAsset<Sprite>(path);
            // Falls back to a texture and wraps the whole image in a sprite whose pivot is the
            // bottom-left corner.
            if (sprite == null)
            {
                Texture2D tex = bundle.LoadAsset<Texture2D>(path);
                if (tex == null) return null;
                sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
            }
            // Used is called only once an asset has been found.
            bundle.Used();
            // Elapsed milliseconds times 0.001 gives seconds to three decimals, so 42 ms logs as
            // 0.042.
            _l.l("加载sprite:" + path + " , 用时:" + (st.ElapsedMilliseconds * 0.001d).ToString("0.000"));
            return sprite;
        }
    }
    /// <summary>
    /// The same lookup as LoadSprite without the empty check; a null path throws at StartsWith.
    /// </summary>
    public Texture2D LoadTexture2D(string path)
    {

        if (!path.StartsWith("Assets"))
        {
            path = "Assets/" + path;
        }
        if (GameMgr.ClientRunMode == ClientRunMode.DESIGN)
        {
            return null;
        }
        else
        {
            Stopwatch st = new Stopwatch();
            st.Start();
            string bundlename = "";
            path = path.ToLower();    //所有关于AB名字和路径的全都统一转小写
            bundlename = AbMapFilesMgr.GetAbNameByFileName(path);
            AbObject bundle = null;
            if (this.m_bundles.ContainsKey(bundlename))
            {
                bundle = this.m_bundles[bundlename];
            }
            if (bundle == null)
            {
                _l.e("LoadTexture2D, bundle not find :" + bundlename);
                return null;
            }
            Texture2D texture = bundle.LoadAsset<Texture2D>(path);
            if (texture == null)
            {
                return null;
            }
            bundle.Used();
            _l.l("加载 Texture2D:" + path + " , 用时:" + (st.ElapsedMilliseconds * 0.001d).ToString("0.000"));
            return texture;
        }

    }

    /// <summary>
    /// No Assets/ prefix is added here, so callers must pass the full map key; case alone is
    /// normalised.
    /// </summary>
    public AudioClip LoadAudioClip(string path)
    {
        AudioClip clip = null;
        if (GameMgr.ClientRunMode == ClientRunMode.DESIGN)
        {
            return null;
        }
        else
        {
            path = path.ToLower();    //所有关于AB名字和路径的全都统一转小写
            string bundleName = AbMapFilesMgr.GetAbNameByFileName(path);
            if (this.m_bundles.ContainsKey(bundleName))
            {
                clip = this.m_bundles[bundleName].LoadAsset<AudioClip>(path);
            }
            else
            {
                _l.e("LoadAudioClip, bundle not find :" + bundleName);
                return null;
            }
        }
        // clip can still be null when the bundle is loaded but does not contain the asset.
        return clip;
    }

    /// <summary>
    /// Same lookup and null results as LoadAudioClip, typed as ScriptableObject.
    /// </summary>
    public ScriptableObject LoadConfigurationData(string path)
    {
        ScriptableObject so = null;
        if (GameMgr.ClientRunMode == ClientRunMode.DESIGN)
        {
            return null;
        }
        else
        {
            path = path.ToLower();    //所有关于AB名字和路径的全都统一转小写
            string bundleName = AbMapFilesMgr.GetAbNameByFileName(path);
            if (this.m_bundles.ContainsKey(bundleName))
            {
                so = this.m_bundles[bundleName].LoadAsset<ScriptableObject>(path);
            }
            else
            {
                _l.e("LoadConfigurationData, bundle not find :" + bundleName);
                return null;
            }
        }
        return so;
    }

    /// <summary>
    /// Same lookup and null results as LoadAudioClip, typed as Material.
    /// </summary>
    public Material LoadMaterial(string path)
    {
        Material material = null;
        if (GameMgr.ClientRunMode == ClientRunMode.DESIGN)
        {
            return null;
        }
        else
        {
            path = path.ToLower();    //所有关于AB名字和路径的全都统一转小写
            string bundleName = AbMapFilesMgr.GetAbNameByFileName(path);
            if (this.m_bundles.ContainsKey(bundleName))
            {
                material = this.m_bundles[bundleName].LoadAsset<Material>(path);
            }
            else
            {
                _l.e("LoadMaterial, bundle not find :" + bundleName);
                return null;
            }
        }
        return material;

    }


    /// <summary>
    /// Needs the singleton to exist; before the first Instance access s_instance is null and this
    /// throws.
    /// </summary>
    public static void Dispose()
    {
        s_instance.UnLoadAllBundle();
    }

    public void UnLoadAllBundle()
    {
        // Keys are collected and removed after the loop because changing a Dictionary during
        // foreach throws.
        List<string> removeKeys = new List<string>();
        foreach (var v in m_bundles)
        {
            if (dontUnloadBundles.Contains(v.Key))
            {
                continue;
            }
            // Entries whose value is null are neither unloaded nor removed.
            if (v.Value != null)
            {
                removeKeys.Add(v.Key);
                v.Value.Unload();
            }
        }
        foreach (var v in removeKeys)
        {
            m_bundles.Remove(v);
        }
    }

    public void UnloadBundle(string[] abs)
    {
        foreach (var ab in abs)
        {
            UnloadBundle(ab);
        }
    }
    /// <summary>
    /// Unlike UnLoadAllBundle, this ignores dontUnloadBundles; unknown names are skipped.
    /// </summary>
    public void UnloadBundle(string item)
    {
        if (m_bundles.ContainsKey(item))
        {
            m_bundles[item].Unload();
            m_bundles.Remove(item);
        }
    }

    /// <summary>
    /// Checks only that the map names a bundle for the path, not that the bundle is loaded or holds
    /// the image; a miss also logs the error from GetAbNameByFileName.
    /// </summary>
    public bool isExistImg(string path)
    {
        if (_v.isEmpty(path))
        {
            return false;
        }
        else if (GameMgr.ClientRunMode == ClientRunMode.DESIGN)
        {
            return false;
        }
        else
        {
            if(!path.StartsWith("Assets")){
                path = "Assets/" + path;
            }
            path = path.ToLower();    //所有关于AB名字和路径的全都统一转小写
            string bundlename = AbMapFilesMgr.GetAbNameByFileName(path);
            return !_v.isEmpty(bundlename);
        }
    }
}
