/*
 * Moves a pooled bullet toward a fixed point or a live monster's hit bone, reports a hit to Lua,
 * then returns itself to the object pool. Update does nothing until Init runs, which caches the
 * MonsterControl when a target monster is set. A hit is declared on trigger contact, when the
 * bullet is within a threshold, or when it would overshoot on its next step. Any hit clears
 * isActive, so the next Update pools the object and clears the init flag, requiring Init again on
 * reuse.
 */
using UnityEngine;
using XLua;

public class BulletControl : MonoBehaviour
{
    public bool isActive;
    public int indexId;
    public int memberId;
    public float length;
    public float moveSpeed = 0;
    public Vector3 beginPoint;
    public Vector3 targetPoint;
    public GameObject targetMonster;
    public Transform monsterTransform;
    public MonsterControl monsterControl;
    public string prefabPath = "";

    private bool _isInit;

    public void Init()
    {
        if (targetMonster)
        {
            // The component is read from monsterTransform, so monsterTransform must be set
            // whenever targetMonster is.
            monsterControl = monsterTransform.GetComponent<MonsterControl>();
        }
        _isInit = true;
    }

    void Update()
    {
        if (!_isInit)
        {
            return;
        }
        if (isActive)
        {
            Vector3 localPos = transform.localPosition;
            if (targetMonster && monsterControl.isActive)
            {
                targetPoint = monsterControl.getHitBonePos();
            }
            Vector3 diffP0 = localPos - targetPoint;
            // A squared distance is compared with the square root of length/2: length 8 gives a
            // threshold of 2, so the hit fires within a distance of about 1.41.
            if (diffP0.sqrMagnitude < Mathf.Sqrt(length / 2f))
            {
                hitMonster();
            }
            else
            {
                diffP0 = targetPoint - localPos;
                Vector3 dir = diffP0.normalized;
                transform.localRotation = Quaternion.LookRotation(dir);
                Vector3 moveDir = dir * moveSpeed * Time.deltaTime;
                transform.localPosition = localPos + moveDir;
                Vector3 diffTarget = transform.localPosition - targetPoint;
                // If the remaining squared distance is smaller than this frame's squared step, the
                // bullet counts as arrived rather than risking passing the target.
                if (diffTarget.sqrMagnitude < moveDir.sqrMagnitude)
                {
                    hitMonster();
                }
            }
        }
        else
        {
            ObjectPool.Instance.EnterPool(prefabPath, gameObject, false);
            _isInit = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (!isActive)
        {
            return;
        }
        // Cleared before reporting, so trigger contact and hitMonster together report at most one
        // hit per activation.
        isActive = false;
        MonsterControl tControl = other.transform.GetComponent<MonsterControl>();
        cs2lua_HitMonster(memberId, tControl.indexId, indexId);
    }

    void hitMonster()
    {
        if (!isActive)
        {
            return;
        }
        isActive = false;
        if (targetMonster && monsterControl.isActive)
        {
            cs2lua_HitMonster(memberId, monsterControl.indexId, indexId);
        }
        else
        {
            // A dead or missing target is sent to Lua as the MonsterControl object itself instead
            // of its index.
            cs2lua_HitDieMonster(memberId, monsterControl, indexId);
        }
    }

    void cs2lua_HitMonster(int memberId, int indexId, int bulletId)
    {
        LuaTable tbl = LuaMgr.Instance.Env.NewTable();
        tbl.Set("memberId", memberId);
        tbl.Set("indexId", indexId);
        tbl.Set("bulletId", bulletId);
        LuaMgr.Instance.Call2Lua("hitMonster", tbl);
        tbl.Dispose();
    }

    void cs2lua_HitDieMonster(int memberId, MonsterControl monsterControl, int bulletId)
    {
        LuaTable tbl = LuaMgr.Instance.Env.NewTable();
        tbl.Set("memberId", memberId);
        tbl.Set("monsterControl", monsterControl);
        tbl.Set("bulletId", bulletId);
        LuaMgr.Instance.Call2Lua("hitDieMonster", tbl);
        tbl.Dispose();
    }
}
