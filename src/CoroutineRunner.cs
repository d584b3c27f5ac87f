using UnityEngine;

/// <summary>
/// Unity协程运行器
/// </summary>
public class CoroutineRunner : MonoBehaviour
{
}
