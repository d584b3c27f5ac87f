using UnityEngine;

/// <summary>
/// A monster as bullets see it: whether it is alive, its id on the Lua side and the point bullets fly to
/// (the hit bone, or the monster itself when it has none).
/// </summary>
public class MonsterControl : MonoBehaviour
{
    public bool isActive;
    public int indexId;
    public Transform hitBone;

    public Vector3 getHitBonePos()
    {
        return (hitBone ? hitBone : transform).position;
    }
}
