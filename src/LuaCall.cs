/*
 * Static entry points, exposed to Lua through xLua, each forwarding to a singleton manager: bundle
 * loading, prefab instantiation with optional Lua behaviour binding, schedulers, message schema
 * registration and sending, scene switching, object pooling, analytics collection and screen
 * capture. Long-running work is started as a coroutine on LuaMgr.Instance, so it runs on that
 * manager's MonoBehaviour. The message field methods key their descriptions by the same msgId that
 * AddMessage registers. The sendMessage overloads turn a Lua table into a DefMessage, send it
 * through NotifyCenter and then dispose the table.
 */
using MoreMountains.Feedbacks;
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using XLua;
using LibCore;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

/// <summary>
/// The xLua attribute marks every public static member of this class as callable from Lua scripts.
/// </summary>
[LuaCallCSharp(GenFlag.No)]
public class LuaCall
{
    public static GameObject GetLuaSvrProxyObj()
    {
        return LuaMgr.Instance.getObj();
    }

    /// <summary>
    /// Type.GetType resolves a plain name only in the calling assembly or the core library; other
    /// types need an assembly-qualified name, and an unknown name yields null.
    /// </summary>
    public static object AddComponent(GameObject obj, string classname)
    {
        Type type = Type.GetType(classname);
        return obj.AddComponent(type);
    }


    public static object AddComponent(GameObject obj, Type classname)
    {
        return obj.AddComponent(classname);
    }

    public static void LoadBundle(string bundleName, Action handler)
    {
        BundleMgr.Instance.LoadBundle(bundleName, handler);
    }

    public static void LoadBundles(string[] bundleName, Action<int> process, Action finished)
    {
        // BundleMgr.LoadBundles is an enumerator, so it does nothing until it is run as a
        // coroutine on LuaMgr; the process callback receives integer progress and finished fires
        // at the end.
        LuaMgr.Instance.StartCoroutine(BundleMgr.Instance.LoadBundles(bundleName, process, finished));
    }

    public static void AddDotUnloadBundle(string bundleName)
    {
        BundleMgr.Instance.AddDotUnloadBundle(bundleName);
    }

    public static void UnloadBundle(string[] abs)
    {
        BundleMgr.Instance.UnloadBundle(abs);
    }

    public static void UnloadBundle()
    {
        BundleMgr.Instance.UnLoadAllBundle();
    }

    /// <summary>
    /// Loads the prefab asset from BundleMgr and returns a new instance of it. Unity appends
    /// "(Clone)" to instantiated names, and stripping it keeps the instance's name equal to the
    /// prefab name. Any exception, including a missing prefab, is caught and logged, and null is
    /// returned.
    /// </summary>
    public static UnityEngine.GameObject LoadPrefab(string prefabName)
    {
        try
        {
            UnityEngine.GameObject prefab =
                UnityEngine.Object.Instantiate(BundleMgr.Instance.LoadPrefab(prefabName));
            prefab.name = prefab.name.Replace("(Clone)", "");
            return prefab;
        }
        catch (Exception)
        {
            _l.e("====================== LoadPrefab ERROR ====================== \n\n prefabName:        {0}\n\n",
                prefabName
            );
        }

        return null;
    }

    /// <summary>
    /// Instantiates the prefab and, when luaFile is not empty, binds that script to a LuaBehaviour,
    /// reusing one already on the prefab rather than adding a second. The result is the behaviour's
    /// Lua environment table; it is null when luaFile is empty (bh stays null) or when anything
    /// throws.
    /// </summary>
    public static LuaTable LoadPrefab(string prefabName, string luaFile, LuaTable initParam)
    {
        Stopwatch sw = new Stopwatch();
        sw.Start();
        try
        {
            UnityEngine.GameObject prefab =
                UnityEngine.Object.Instantiate(BundleMgr.Instance.LoadPrefab(prefabName));
            prefab.name = prefab.name.Replace("(Clone)", "");

            // time2 marks the end of instantiation and time3 the end of binding. For example, 15
            // ms to instantiate and 10 ms to bind give time2 = 15 and time3 = 25, so the log shows
            // 0.025 total seconds and 0.010 for the binding.
            long time2 = sw.ElapsedMilliseconds;
            LuaBehaviour bh = null;
            if (!string.IsNullOrEmpty(luaFile))
            {
                bh = prefab.GetComponent<LuaBehaviour>();
                if (bh == null)
                {
                    bh = prefab.AddComponent<LuaBehaviour>();
                }

                bh.BindScript(luaFile, initParam);
            }

            long time3 = sw.ElapsedMilliseconds;

            // Only loads that take more than 20 ms in total are logged.
            if (time3 > 20)
            {
                _l.l(luaFile + "页面执行时间:" + (time3 * 0.001).ToString("0.000") + " 初始化时间: " + ((time3 - time2) * 0.001)
                         .ToString("0.000"));
            }

            return _v.isNotNull(bh) ? bh.Evn : null;
        }
        catch (Exception)
        {
            _l.e("====================== LoadPrefabWithScript ERROR ====================== \n\n prefabName:        {0} \n luaFile:        {1}\n\n",
                prefabName,
                luaFile
            );
        }

        return null;
    }

    /// <summary>
    /// Does the same binding as the LuaTable overload of LoadPrefab, but on an object that already
    /// exists. Because time is read right after the stopwatch starts, it is close to zero, and the
    /// two logged figures are nearly equal.
    /// </summary>
    public static LuaTable BindLua(GameObject layer, string luaFile, LuaTable initParam)
    {
        Stopwatch sw = new Stopwatch();
        sw.Start();
        try
        {
            long time = sw.ElapsedMilliseconds;
            LuaBehaviour bh = null;
            if (!string.IsNullOrEmpty(luaFile))
            {
                bh = layer.GetComponent<LuaBehaviour>();
                if (bh == null)
                {
                    bh = layer.AddComponent<LuaBehaviour>();
                }

                bh.BindScript(luaFile, initParam);
            }

            long time2 = sw.ElapsedMilliseconds;
            if (time2 > 20)
            {
                _l.l(luaFile + "页面执行时间:" + (time2 * 0.001).ToString("0.000") + " 初始化时间: " + ((time2 - time) * 0.001)
                         .ToString("0.000"));
            }

            return _v.isNotNull(bh) ? bh.Evn : null;
        }
        catch (Exception)
        {
            _l.e("====================== BindLua ERROR ====================== \n\n luaFile:        {0} \n",
                luaFile
            );
        }

        return null;
    }

    /// <summary>
    /// Defaults: no start delay, a run count of 0 and a one-second interval. All values are passed
    /// through unchanged to SchedulerMgr.
    /// </summary>
    public static void SchedulerCreate(string name, float _startInterval = 0, int _runCount = 0,
        float _timeInterval = (float) 1.0,
        SchedulerCallback _callback = null)
    {
        SchedulerMgr.Instance.CreateScheduler(name, _startInterval, _runCount, _timeInterval, _callback);
    }

    public static void SchedulerStop(string name)
    {
        SchedulerMgr.Instance.Stop(name);
    }

    public static void SchedulerStopAll()
    {
        // Stopping every scheduler is done by disposing the whole scheduler manager, not by
        // stopping the schedulers one by one by name.
        SchedulerMgr.Instance.Dispose();
    }

    /// <summary>
    /// Supplies a fixed bundle name and defers to the two-argument overload, which looks the sprite
    /// up in BundleMgr by path.
    /// </summary>
    public static Sprite ResourcesSprite(string path)
    {
        return ResourcesSprite("main/res_default/view/icon.ab", path);
    }

    public static Sprite ResourcesSprite(string bundleName, string path)
    {
        return BundleMgr.Instance.LoadSprite(path);
    }

    public static Sprite LoadSprite(string bundleName, string path)
    {
        return BundleMgr.Instance.LoadSprite(path);
    }

    public static Texture2D LoadTexture(string bundleName, string path)
    {
        return BundleMgr.Instance.LoadTexture2D(path);
    }

    public static void LoadTextureFromLocalFile(string path, Action<string, Texture2D> callback)
    {
        LoadTextureFromLocalFile(path, callback, null);
    }

    public static void LoadTextureFromLocalFile(string path, Action<string, Texture2D> callback, Action failCallback)
    {
        // A malformed or relative path fails at once.
        Uri uri;
        if (!Uri.TryCreate(path, UriKind.Absolute, out uri))
        {
            failCallback?.Invoke();
            return;
        }

        path = uri.AbsoluteUri;
        _l.l("LoadTextureFromLocalFile file {0}", path);
        // The image is loaded asynchronously, so the result arrives through callback with the
        // path, or through failCallback, and never as a return value.
        LuaMgr.Instance.StartCoroutine(FileUtils.Instance.onloadImage(path, callback, failCallback));
    }

    /// <summary>
    /// Every message registered this way is typed as DefMessage, the same class that sendMessage
    /// builds. The return value is whatever AddMessageInfo reports.
    /// </summary>
    public static bool AddMessage(int msgId, string name, int version)
    {
        var info = new MessageInfo();
        info.msgId = msgId;
        info.name = name;
        info.version = version;
        info.type = typeof(DefMessage);
        return MessageMgr.Instance.AddMessageInfo(info);
    }

    /// <summary>
    /// The integer-like field kinds (INT, LONG, SYINT) all keep their default in defaultIVal, which
    /// takes an int here, so a long field's default is limited to the int range.
    /// </summary>
    public static void AddMessageIntField(int msgId, string name, int index, int defaultVal)
    {
        var info = new MessageFieldInfo();
        info.name = name;
        info.index = index;
        info.fieldTag = ProtoTag.INT;
        info.defaultIVal = defaultVal;
        MessageMgr.Instance.AddMessageFieldInfo(msgId, info);
    }

    public static void AddMessageLongField(int msgId, string name, int index, int defaultVal)
    {
        var info = new MessageFieldInfo();
        info.name = name;
        info.index = index;
        info.fieldTag = ProtoTag.LONG;
        info.defaultIVal = defaultVal;
        MessageMgr.Instance.AddMessageFieldInfo(msgId, info);
    }

    public static void AddMessageSyintField(int msgId, string name, int index, int defaultVal)
    {
        var info = new MessageFieldInfo();
        info.name = name;
        info.index = index;
        info.fieldTag = ProtoTag.SYINT;
        info.defaultIVal = defaultVal;
        MessageMgr.Instance.AddMessageFieldInfo(msgId, info);
    }

    public static void AddMessageStringField(int msgId, string name, int index, string defaultVal)
    {
        var info = new MessageFieldInfo();
        info.name = name;
        info.index = index;
        info.fieldTag = ProtoTag.STRING;
        info.defaultSVal = defaultVal;
        MessageMgr.Instance.AddMessageFieldInfo(msgId, info);
    }

    /// <summary>
    /// Object and list fields carry no default value; instead, info.msgId points at another
    /// registered message id that describes the nested element type.
    /// </summary>
    public static void AddMessageObjectField(int msgId, string name, int index, int fieldMsgId)
    {
        var info = new MessageFieldInfo();
        info.name = name;
        info.index = index;
        info.fieldTag = ProtoTag.OBJECT;
        info.msgId = fieldMsgId;
        MessageMgr.Instance.AddMessageFieldInfo(msgId, info);
    }

    public static void AddMessageListField(int msgId, string name, int index, int fieldMsgId)
    {
        var info = new MessageFieldInfo();
        info.name = name;
        info.index = index;
        info.fieldTag = ProtoTag.OBJECT_LIST;
        info.msgId = fieldMsgId;
        MessageMgr.Instance.AddMessageFieldInfo(msgId, info);
    }

    /// <summary>
    /// Array fields are registered with only a name, an index and a tag, and have no default value.
    /// </summary>
    public static void AddMessageIntArrayField(int msgId, string name, int index)
    {
        var info = new MessageFieldInfo();
        info.name = name;
        info.index = index;
        info.fieldTag = ProtoTag.SYINT_ARRAY;
        MessageMgr.Instance.AddMessageFieldInfo(msgId, info);
    }

    public static void AddMessageStringArrayField(int msgId, string name, int index)
    {
        var info = new MessageFieldInfo();
        info.name = name;
        info.index = index;
        info.fieldTag = ProtoTag.STRING_ARRAY;
        MessageMgr.Instance.AddMessageFieldInfo(msgId, info);
    }

    /// <summary>
    /// Only isMod == 1 selects a module alias; any other value, such as 0 or 2, registers an action
    /// alias.
    /// </summary>
    public static void AddActionAlias(int isMod, int actionId, string name)
    {
        if (isMod == 1)
        {
            MessageMgr.Instance.AddModAlias(actionId, name);
        }
        else
        {
            MessageMgr.Instance.AddAlias(actionId, name);
        }
    }

    public static void SetMergePackectTime(int time)
    {
        // This writes a static field, so the new merge time applies to every later send in the
        // process.
        NetConstants.MERGE_PACKECT_TIME = time;
    }

    public static void AddMergeSendAction(int action)
    {
        NotifyCenter.Instance.AddSendLazyActionId(action);
    }

    public static void AddCsharpHandleActionTag(int module, int action)
    {
        NotifyCenter.Instance.AddActionTag(module, action);
    }

    public static void AddModuleType(int moduleId, string serverType)
    {
        NotifyCenter.Instance.PutModuleServer(moduleId, serverType);
    }

    public static void SyncModuleTag(string serverType, int serverTag)
    {
        NotifyCenter.Instance.SyncModuleServerTag(serverType, serverTag);
    }

    /// <summary>
    /// This overload reads "ver" from the table without checking for it. The table is disposed
    /// after sending, so the Lua caller must not expect the C# reference to stay usable. The result
    /// is always true.
    /// </summary>
    public static bool sendMessage(int module, int action, LuaTable msg)
    {
        int version = msg.Get<int>("ver");
        var message = new DefMessage();
        message.init(action, version);
        message.ConvCsharp(msg);

        NotifyCenter.Instance.Send(module, action, message);
        msg.Dispose();
        return true;
    }

    public static bool sendMessage(int module, int action, LuaTable msg, Action<LuaTable> callback)
    {
        // Unlike the three-argument overload, a table with no "ver" key falls back to version 1
        // here.
        int version = 1;
        if (msg.ContainsKey("ver"))
        {
            version = msg.Get<int>("ver");
        }

        var message = new DefMessage();
        message.init(action, version);
        message.ConvCsharp(msg);
        // The callback is attached to the message object before sending, so it travels with that
        // message through NotifyCenter.
        message.SetCallback(callback);

        NotifyCenter.Instance.Send(module, action, message);
        msg.Dispose();
        return true;
    }

    /// <summary>
    /// Logs the nested table under name twice: first each of its keys, then entries 1 to Length
    /// read as strings, which follows Lua's 1-based array indexing.
    /// </summary>
    public static void luaTableTest(string name, LuaTable msg)
    {
        var samp = msg.Get<LuaTable>(name);
        _l.l("luaTableTest:" + samp.Length);
        foreach (var item in samp.GetKeys())
        {
            _l.l("item:" + item);
        }

        for (int i = 1; i <= samp.Length; i++)
        {
            var item = samp.Get<int, string>(i);
            _l.l("item:" + item);
        }
    }

        public static void Log(string content)
        {
            _l.l(content);
        }

        public static void Log(string tag, string content)
        {
            _l.ltag(tag, content);
        }

        public static void Warning(string content)
        {
            _l.w(content);
        }

        public static void Error(string content)
        {
            _l.e(content);
        }

        // log
        public static void SetLogMonitorName(string name)
        {
            LogSender.Instance.logClientName(name);
        }

        public static void Online()
        {
            NotifyCenter.Instance.Online();
        }

        public static void Offline()
        {
            NotifyCenter.Instance.Offline();
        }

        public static string GetRunMode()
        {
            // Returns the enum member's name as a string, so Lua compares it against names rather
            // than numbers.
            return GameMgr.ClientRunMode.ToString();
        }

        /// <summary>
        /// All five LoadingScene statics are assigned before the Loading coroutine is started on
        /// LuaMgr.
        /// </summary>
        public static void Trun2NextScene(string sceneName, string sceneAbName, string loadingLayerAbName,
            string loadingTipMsg, string[] unbundleName)
        {
            _l.w("==========================Trun2NextScene:{0}==============================", sceneName);
            LoadingScene.NextScene = sceneName;
            LoadingScene.LoadingLayerAbName = loadingLayerAbName;
            LoadingScene.LoadingTipMsg = loadingTipMsg;
            LoadingScene.SceneAbName = sceneAbName;
            LoadingScene.unbundleName = unbundleName;
            LuaMgr.Instance.StartCoroutine(LoadingScene.Loading());
        }

        public static void SetLoadingProgress(int progress)
        {
            LoadingScene.SetProgress(progress);
        }

        /// <summary>
        /// Ends the network session first, then points ReloadingScene at "UpgradeScene" before
        /// starting its Logout coroutine.
        /// </summary>
        public static void Logout()
        {
            _l.w("==========================Logout==============================");
            NotifyCenter.Instance.Logout();
            ReloadingScene.NextScene = "UpgradeScene";
            LuaMgr.Instance.StartCoroutine(ReloadingScene.Logout());
        }

        /// <summary>
        /// Runs the same sequence as Logout: network logout, then a reload into "UpgradeScene".
        /// </summary>
        public static void RestartApp()
        {
            _l.w("==============================RestartApp==============================");
            NotifyCenter.Instance.Logout();
            ReloadingScene.NextScene = "UpgradeScene";
            LuaMgr.Instance.StartCoroutine(ReloadingScene.Logout());
        }

        /// <summary>
        /// Logs out and disposes GameMgr before calling Application.Quit.
        /// </summary>
        public static void ExitApp()
        {
            _l.l("Application.Quit();");
            NotifyCenter.Instance.Logout();
            GameMgr.Instance.Dispose();
            Application.Quit();
        }

        /// <summary>
        /// An empty BuildTicks returns "0"; otherwise the eight characters starting at index 4 are
        /// returned, which requires a string of at least 12 characters, or Substring throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string GetBuildTime()
        {
            if (GameMgr.Instance.BuildTicks == "")
            {
                return "0";
            }

            return GameMgr.Instance.BuildTicks.Substring(4, 8);
        }

        public static void SetQualityLevel(int level)
        {
            _l.l("SetQualityLevel:" + level);
            // Passing true applies expensive changes, such as anti-aliasing, immediately instead
            // of leaving them to a later moment.
            QualitySettings.SetQualityLevel(level, true);
        }

        public static void SetCurrentScene(string currentScene)
        {
            GameMgr.Instance.CurrentUIScene = currentScene;
        }

        /// <summary>
        /// Maps reachability to a number: local area network (such as Wi-Fi) is 2, a carrier data
        /// network is 1, and not reachable is 0.
        /// </summary>
        public static int AppNetLevel()
        {
            switch (Application.internetReachability)
            {
                case NetworkReachability.ReachableViaLocalAreaNetwork:
                    return 2;
                case NetworkReachability.ReachableViaCarrierDataNetwork:
                    return 1;
            }

            return 0;
        }

        public static int GetPlatform()
        {
            return GameMgr.Instance.Platform;
        }

        public static void NetTest(string ip, int port, System.Action<int> callback)
        {
            NotifyCenter.Instance.NetTest(ip, port, callback);
        }

        /// <summary>
        /// Starts the scene load as a coroutine with progress reports; ActiveLoadingScene is the
        /// separate call that activates the loaded scene.
        /// </summary>
        public static void SyncLoadingScene(string sceneName, System.Action<float> progress)
        {
            _l.time("scene", "begin load:" + sceneName);
            LuaMgr.Instance.StartCoroutine(GameMgr.Instance.LoadScene(sceneName, progress));
        }

        public static void ActiveLoadingScene(System.Action<float> progress)
        {
            _l.time("scene", "active loading scenen");
            GameMgr.Instance.ActiveLoadScene(progress);
        }

        public static UnityEngine.GameObject OutPool(string prefabName)
        {
            return ObjectPool.Instance.OutPool(prefabName);
        }

        public static LuaTable OutPool(string prefabName, string luaFile, LuaTable initParam)
        {
            return ObjectPool.Instance.OutPool(prefabName, luaFile, initParam);
        }

        public static void EnterPool(string prefabName, UnityEngine.GameObject obj, bool isUiObject)
        {
            ObjectPool.Instance.EnterPool(prefabName, obj, isUiObject);
        }

        public static void PreCreate(string prefabName, string luaFile, LuaTable initParam, int count,
            bool isUiObject)
        {
            ObjectPool.Instance.PreCreate(prefabName, luaFile, initParam, count, isUiObject);
        }

        public static LuaTable PreCreatView(string prefabName, string luaFile, LuaTable initParam)
        {
            return ObjectPool.Instance.PreCreatView(prefabName, luaFile, initParam);
        }

        public static void ReleaseObjectPool()
        {
            ObjectPool.Instance.ReleaseAll();
        }

        public static void CollectInit(string appId, string appSecret, string url)
        {
            CollectMgr.Instance.Init(appId, appSecret, url);
        }

        /// <summary>
        /// The short Collect overloads fill the slots they do not take with 0 or "" and call the
        /// full overload. For example, Collect(m, t, p, 5L) sends lval = 5 with every other
        /// optional slot empty.
        /// </summary>
        public static void Collect(string module, string tag, int playerId)
        {
            LuaCall.Collect(module, tag, playerId, 0, "", 0, "", 0, "");
        }

        public static void Collect(string module, string tag, int playerId, int ival)
        {
            LuaCall.Collect(module, tag, playerId, ival, "", 0, "", 0, "");
        }

        public static void Collect(string module, string tag, int playerId, long lval)
        {
            LuaCall.Collect(module, tag, playerId, 0, "", 0, "", lval, "");
        }

        public static void Collect(string module, string tag, int playerId, string sval)
        {
            LuaCall.Collect(module, tag, playerId, 0, sval, 0, "", 0, "");
        }

        public static void Collect(string module, string tag, int playerId, int ival, string sval, int ival1,
            string sval1, long lval, string ext)
        {
            CollectMgr.Instance.Collect(module, tag, playerId, ival, sval, ival1, sval1, lval, ext);
        }

        /// <summary>
        /// Wraps the single camera in an array. The rectangle is passed as a lambda, so
        /// GrabCameraTexture computes it only after the camera has rendered.
        /// </summary>
        public static Texture2D GrabCameraTextureByUI(RectTransform rectTransform, Camera camera, Vector2? offset = null,
            int depth = 24,
            int antiAliasing = 0, TextureFormat textureFormat = TextureFormat.ARGB32)
        {
            return GrabCameraTexture(() => { return RectTransformScreenRect(rectTransform, offset); }, new Camera[1]
            {
                camera
            }, depth, antiAliasing, textureFormat);
        }

        /// <summary>
        /// Returns the element's screen-space rectangle in pixels, measured from the root canvas.
        /// It stays Rect.zero when there is no parent canvas or when the canvas is in WorldSpace
        /// mode, since neither branch runs then.
        /// </summary>
        public static Rect RectTransformScreenRect(RectTransform rectTransform, Vector2? offset, Camera renderCamera = null)
        {
            Canvas canvas = rectTransform.GetComponentInParent<Canvas>();
            if (canvas == null)
                return Rect.zero;
            Rect result = Rect.zero;
            canvas = canvas.rootCanvas;
            var renderMode = canvas.renderMode;

             if (renderMode == RenderMode.ScreenSpaceCamera)
             {
                 // The pivot's world position and the local point half a width and half a height
                 // away from it are both projected to the screen, and the difference is doubled to
                 // give the on-screen size. For example, (500,300) and (600,350) give a size of
                 // 200x100 and an origin of (400,250).
                 var screenCenterPos = RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, rectTransform.position);
                 var uiCenterPos = new Vector2(rectTransform.rect.width / 2f, rectTransform.rect.height / 2f);
                 var worldPos = rectTransform.TransformPoint(uiCenterPos);
                 var screenPos = RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, worldPos);
                 var uiSize = new Vector2((screenPos.x - screenCenterPos.x) * 2f, (screenPos.y - screenCenterPos.y) * 2f);
                 screenCenterPos.x -= uiSize.x / 2f;
                 screenCenterPos.y -= uiSize.y / 2f;
                 result = new Rect(screenCenterPos, uiSize);
             }
             else if (renderMode == RenderMode.ScreenSpaceOverlay)
             {
                 // In overlay mode, world position is already in screen pixels, so the rectangle
                 // size times lossyScale, halved, gives the half extents. For example, a position
                 // of (400,300) and a 200x100 rectangle at scale 1 give a result of
                 // (300,250,200,100).
                 var pos = (Vector2) rectTransform.position;
                 var size =  Vector2.Scale(new Vector2(rectTransform.rect.width,rectTransform.rect.height),rectTransform.lossyScale);
                size.Scale(new Vector2(0.5f, 0.5f));

                // This Rect constructor takes position and size: twice the half extents.
                result = new Rect(pos - size, size * 2f);
             }
            
            // The optional offset moves the rectangle without changing its size.
            if (offset != null)
            {
                result.x += offset.Value.x;
                result.y += offset.Value.y;
            }

            return result;
        }

        
        
        
        public static Texture2D GrabCameraTexture(Func<Rect> rectFunc, Camera[] cameras, int depth,
            int antiAliasing, TextureFormat textureFormat, int? RTWidth = null, int? RTHeight = null)
        {
            // The function returns null when there is no rectangle function or no camera array.
            // The render texture defaults to the screen size unless RTWidth or RTHeight is given.
            if (rectFunc == null || cameras == null)
            {
                return null;
            }

            Texture2D result = null;
            // 新建一个RenderTexture，把相机拍摄的画面渲染到这个RenderTexture上
            RenderTexture rt = new RenderTexture(RTWidth ?? Screen.width, RTHeight ?? Screen.height, depth);
            rt.DiscardContents(true, true);
            // An antiAliasing of 0 means "use the quality setting", and 1 is used when that
            // setting is also 0, because a RenderTexture needs at least one sample.
            rt.antiAliasing = antiAliasing == 0
                ? (QualitySettings.antiAliasing == 0 ? 1 : QualitySettings.antiAliasing)
                : antiAliasing;
            // 记录一下上一个激活的RenderTexture
            RenderTexture previousActiveRT = RenderTexture.active;
            // Every camera renders into the same texture in array order, so later cameras draw
            // over earlier ones.
            for (int i = 0; i < cameras.Length; i++)
            {
                Camera cam = cameras[i];
                cam.targetTexture = rt;
                cam.Render(); // 一定不能忘记
            }

            Rect rect = rectFunc();
            // Texture2D needs whole-number sizes and ReadPixels needs pixel positions, so the
            // rectangle is rounded first; a width of 199.6, for example, becomes 200.
            rect.x = Mathf.Round(rect.x);
            rect.y = Mathf.Round(rect.y);
            rect.width = Mathf.Round(rect.width);
            rect.height = Mathf.Round(rect.height);
            // 激活相机的最后一次相机画面
            RenderTexture.active = rt;
            // 截取图片
            result = new Texture2D((int) rect.width, (int) rect.height, textureFormat, false);
            // ReadPixels copies from RenderTexture.active, which is why rt is made active just
            // before this call and the previous target is restored afterwards.
            result.ReadPixels(rect, 0, 0);
            result.Apply();

            // 激活上一个RenderTexture
            RenderTexture.active = previousActiveRT;

            for (int i = 0; i < cameras.Length; i++)
            {
                // 当前没有渲染任何相机，将这个相机渲染的RenderTexture指向null
                cameras[i].targetTexture = null;
            }

            // DestroyImmediate frees the render texture at once, since it is used only within this
            // call; the returned Texture2D belongs to the caller.
            UnityEngine.Object.DestroyImmediate(rt);
            return result;
        }

        /// <summary>
        /// Reads the element's area straight from the currently active render target, with no
        /// camera render of its own. Sizes are scaled by the CanvasScaler object's x scale and
        /// truncated to whole pixels; for example, a 300x200 rectangle at a scale of 0.5 gives a
        /// 150x100 texture.
        /// </summary>
        public static Texture2D CaptureByUI(RectTransform UIRect)
        {
            float canvasScale = 1.0f;
            var canvasScaler = UIRect.GetComponentInParent<CanvasScaler>();
            if (canvasScaler)
            {
                canvasScale = canvasScaler.GetComponent<RectTransform>().localScale.x;
            }

            int width = (int) (UIRect.rect.width * canvasScale);
            int height = (int) (UIRect.rect.height * canvasScale);
            Texture2D stagingTexture = new Texture2D(width, height, TextureFormat.RGB24, false);
            float tx = UIRect.transform.position.x + UIRect.rect.xMin * canvasScale;
            float ty = UIRect.transform.position.y + UIRect.rect.yMin * canvasScale;
            stagingTexture.ReadPixels(new Rect(tx, ty, width, height), 0, 0);
            stagingTexture.Apply();
            return stagingTexture;
        }
}
