/*
 * Drives a loading screen between scenes through static fields that callers fill before this scene
 * starts: the loading prefab bundle, tip text, scene bundle, bundles to unload and the target
 * scene. Start builds the loading layer once and keeps it across scene loads. loadScane then loads
 * the scene bundle, unloads the listed bundles and loads NextScene asynchronously while pushing
 * progress to the layer. Loading() switches to the scene named LoadingScene1, and SetProgress lets
 * later code keep updating the same persisted layer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class LoadingScene : MonoBehaviour
{
    /// <summary>
    /// 下一个场景
    /// </summary>
    public static string NextScene = "MainScene";
    /// <summary>
    /// 加载界面AB
    /// </summary>
    public static string LoadingLayerAbName = "";
    /// <summary>
    /// 倒数提示消息
    /// </summary>
    public static string LoadingTipMsg = "";

    /// <summary>
    /// 场景AB
    /// </summary>
    public static string SceneAbName = "";

    /// <summary>
    /// 需要卸载的AB
    /// </summary>
    public static string[] unbundleName;

    /// <summary>
    /// 加载界面
    /// </summary>
    public static LoadingLayer loadingLayer;

    /// <summary>
    /// Static, so it outlives each LoadingScene instance. Whether it is set tells Start if the
    /// layer was already built.
    /// </summary>
    private static GameObject loadingLayerGo = null;

    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {
        // On the first run the host object is kept across scene loads, so the layer parented to it
        // persists. Later runs reuse that layer, reset its progress and show it again.
        if (!loadingLayerGo)
        {
            DontDestroyOnLoad(gameObject);
            loadingLayerGo = LuaCall.LoadPrefab(LoadingLayerAbName);
            loadingLayerGo.transform.SetParent(transform, false);
            loadingLayer = loadingLayerGo.GetComponent<LoadingLayer>();
        }
        else
        {
            _l.l("show loading...");
            loadingLayer.resetProgress();
            loadingLayerGo.SetActive(true);
        }

        loadingLayer.setMsg(LoadingTipMsg);
        loadingLayer.SetRate(0.5f);

        StartCoroutine(loadScane());
    }

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {

    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// 加载场景
    /// </summary>
    public IEnumerator loadScane()
    {
        loadingLayer.progress(10);
        yield return BundleMgr.Instance.LoadBundle(SceneAbName);
        int currentPro = 0;

        // Unloading fills the 0–15 band of progress; with 3 bundles the steps show 5, 10 and 15.
        // The list is cleared afterwards so a later load does not unload the same bundles again.
        if ((unbundleName != null) && (unbundleName.Length > 0))
        {
            for (int i = 1; i <= unbundleName.Length; i++)
            {
                string name = unbundleName[i - 1];
                BundleMgr.Instance.UnloadBundle(name);
                currentPro = (int)(((i * 1f) / unbundleName.Length) * 100 * 0.15f);
                loadingLayer.progress(currentPro);
                yield return new WaitForEndOfFrame();
            }
            unbundleName = null;
            currentPro = 15;
        }

        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync(NextScene);
        // While activation is held, Unity stops progress at 0.9, which is the value the loop waits
        // for before letting the scene switch.
        asyncOperation.allowSceneActivation = false;
        while (!asyncOperation.isDone)
        {
            if (asyncOperation.progress >= 0.9f)
            {
                asyncOperation.allowSceneActivation = true;

                loadingLayer.progress(30);
                loadingLayer.SetRate(1f);

                yield break;
            }
            else
            {
                // Scales load progress into the remaining band. After unloading it shows 15 +
                // progress×15 (0.6 → 24); without unloading it shows progress×30 (0.6 → 18).
                if (currentPro > 0)
                {
                    loadingLayer.progress((int)(asyncOperation.progress * 0.15f * 100) + currentPro);
                }
                else
                {
                    loadingLayer.progress((int)(asyncOperation.progress * 0.3f * 100));
                }
            }
            yield return new WaitForEndOfFrame();
        }

    }

    /// <summary>
    /// 加载过度场景
    /// </summary>
    public static IEnumerator Loading()
    {
        // Waits for the end of the current frame, then loads LoadingScene1 with the same
        // hold-until-0.9 pattern. It sets none of the static fields itself.
        yield return new WaitForEndOfFrame();
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync("LoadingScene1");
        asyncOperation.allowSceneActivation = false;
        while (!asyncOperation.isDone)
        {
            if (asyncOperation.progress >= 0.9f)
            {
                asyncOperation.allowSceneActivation = true;
                yield break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// 设置进度
    /// </summary>
    public static void SetProgress(int progress)
    {
        // loadingLayer is only assigned in Start, so this works only after a LoadingScene has
        // started at least once.
        loadingLayer.progress(progress);

        if (progress >= 100)
        {
            loadingLayer.SetRate(3);
        }
    }
}
