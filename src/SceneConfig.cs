using System;
/// <summary>
/// 游戏场景配置
/// </summary>
[Serializable]
public class SceneConfig
{
    /// <summary>
    /// Serializable so Unity can edit and save this pair in the inspector.
    /// </summary>
    public SceneType type;
    public string name;
}
