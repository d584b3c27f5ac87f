/*
 * Scene used to restart the app flow. On Start it disposes the Lua environment, then loads either
 * MainScene or UpgradeScene. The static Logout() switches into the ReloadingScene scene. All three
 * loads hold activation until Unity reports 0.9 progress and then allow the switch.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class ReloadingScene : MonoBehaviour
{
    /// <summary>
    /// 下一个场景
    /// </summary>
    public static string NextScene = "MainScene";

    /// <summary>
    /// 游戏背景图背景(登录页进入时添加，离开时消失)
    /// </summary>
    public GameObject imgAppbgObj;

    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {
        this.loadImgBg();
        // Lua is torn down before the next scene starts loading.
        LuaMgr.Instance.DisposeLua();
        // This is an exact string test: any NextScene other than "MainScene" goes to UpgradeScene.
        // NextScene is static, so a value set before switching here carries over.
        if (NextScene == "MainScene")
        {
            StartCoroutine(loadHall());
        }
        else
        {
            StartCoroutine(loadUpgrade());
        }

    }

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {

    }

    public IEnumerator loadHall()
    {
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync("MainScene");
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

    public IEnumerator loadUpgrade()
    {
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync("UpgradeScene");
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

    void OnDestroy()
    {
    }
    void loadImgBg()
    {

        bool b = imgAppbgObj;
    }

    public static IEnumerator Logout()
    {
        // Waits for the end of the current frame before starting the load.
        yield return new WaitForEndOfFrame();
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync("ReloadingScene");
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
}
