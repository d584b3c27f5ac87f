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
