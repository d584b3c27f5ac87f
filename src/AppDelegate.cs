using System.Collections;
using UnityEngine;

/// <summary>
/// 应用程序
/// </summary>
public class AppDelegate : MonoBehaviour
{
	/// <summary>
	/// Awake runs before any Start in the scene, so this comes first.
	/// </summary>
	private void Awake()
	{
        _l.time("appProgress", "startup");
	}

	void Start ()
	{
		GameMgr.Instance.InitSearchPath();
		releaseScript(0);
	}

	/// <summary>
	/// Releases the scripts after waitTime seconds, logging the messages and the unzip progress.
	/// </summary>
	void releaseScript(float waitTime)
	{
		StartCoroutine(GameMgr.Instance.releaseScript(msg => _l.l(msg), GameMgr.Instance.ResUnZipProgress, onReleaseScript, waitTime));
	}

	/// <summary>
	/// 1 goes on to the ab map and Lua; any other status counts a retry and releases again.
	/// </summary>
	void onReleaseScript(int status)
	{
		if (status == 1)
		{
			StartCoroutine(initLua());
			return;
		}
		GameMgr.Instance.releaseScriptCount++;
		releaseScript(1);
	}

	IEnumerator initLua()
	{
		yield return AbMapFilesMgr.LoadAbMapCorountine();
		LuaMgr.Instance.Init();
	}
	
	void OnDestroy()
	{
		
	}

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {
        
    }
}
