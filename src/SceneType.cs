/// <summary>
/// Identifies the top-level scenes: UPGRADE, LOADING, LOGIN, HALL and GAME.
/// </summary>
public enum SceneType
{
    UPGRADE,
    LOADING,
    LOGIN,
    HALL,
    GAME,
}
