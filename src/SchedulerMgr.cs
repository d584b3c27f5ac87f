/*
 * Runs named repeating callbacks as coroutines hosted through LuaMgr. SchedulerData holds the
 * timing for one callback and its RunFunction iterator. SchedulerMgr starts that iterator, keeps
 * it by name, and stops it on Stop, on Dispose, or when the same name is created again. Every loop
 * ends once LuaMgr.IS_LUA_DISPOSE is set, so LuaMgr.Init must have run for the coroutines to keep
 * going.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// 定时调度器数据
/// </summary>
public class SchedulerData
{
    /// <summary>
    /// Set by CreateScheduler to the iterator it starts; Stop passes this same object to
    /// StopCoroutine.
    /// </summary>
    public IEnumerator handle;
    private float startInterval;
    private int runCount;
    private float timeInterval;
    private SchedulerCallback callback;
    private bool isPause;

    public SchedulerData(
    float _startInterval = 0.0f,
    int _runCount = 0,
    float _timeInterval = 1,
    SchedulerCallback _callback = null)
    {
        startInterval = _startInterval;
        runCount = _runCount;
        timeInterval = _timeInterval;
        callback = _callback;
    }

    /// <summary>
    /// 执行调度逻辑
    /// </summary>
    /// <returns></returns>
    public IEnumerator RunFunction()
    {
        // Worked case: startInterval 0.5, runCount 3 and timeInterval 1 call back at about 0.5,
        // 1.5 and 2.5 s, then leave the loop after the third wait. With runCount 0 the callback
        // repeats until Lua is disposed.
        yield return new WaitForSeconds(startInterval);
        int count = 0;

        while (!LuaMgr.IS_LUA_DISPOSE)
        {
            if (runCount > 0 && runCount <= count)
            {
                break;
            }else if (!isPause)
            {
                if (callback != null && !LuaMgr.IS_LUA_DISPOSE)
                {
                    // A throwing callback is reported, and the schedule continues.
                    try
                    {
                        callback();
                    }
                    catch (Exception e)
                    {
                        _l.e(e);
                    }
                }
                // The count advances even without a callback, so runCount still limits the run.
                count++;
                yield return new WaitForSeconds(timeInterval);
            }           
        }        
    }
}

/// <summary>
/// SchedulerMgr 定时调度器管理类
/// </summary>
public class SchedulerMgr {
    private static SchedulerMgr s_instance;
    public static SchedulerMgr Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new SchedulerMgr();
            }
            return s_instance;
        }
    }
    #region Variables
    /// <summary>
    /// 调度器集合
    /// </summary>
    private Dictionary<string, SchedulerData> schedulers = new Dictionary<string, SchedulerData>();
    #endregion

    #region Methods
    public void Stop(string name)
    {
        // An unknown name does nothing.
        if (schedulers.TryGetValue(name, out SchedulerData sd))
        {
            if (sd.handle != null)
            {
                LuaMgr.Instance.StopCoroutine(sd.handle);
            }
            schedulers.Remove(name);
        }
    }

    public void Dispose()
    {
        foreach (var kv in schedulers)
        {
            var sd = kv.Value;
            if (sd.handle != null)
            {
                LuaMgr.Instance.StopCoroutine(sd.handle);
            }
        }
        schedulers.Clear();
    }

    /// 创建定时调度器
    /// <param name="name">调度器名称</param>
    /// <param name="_startInterval">起始时间</param>
    /// <param name="_runCount">执行次数(0为无限执行)</param>
    /// <param name="_timeInterval">调度时间间隔</param>
    /// <param name="_callback">C#回调方法</param>
    /// <returns>SchedulerData定时调度器对象</returns>
    public SchedulerData CreateScheduler(
        string name,
        float _startInterval = 0,
        int _runCount = 0,
        float _timeInterval = 1,
        SchedulerCallback _callback = null)
    {
        // An empty name is refused with null, and no coroutine is started.
        if (string.IsNullOrEmpty(name))
        {
            _l.e("The name is illegal");
            return null;
        }
        SchedulerData sd = new SchedulerData(_startInterval, _runCount, _timeInterval, _callback);
        // The new coroutine starts before any old entry with the same name is stopped and
        // replaced.
        sd.handle = sd.RunFunction();
        LuaMgr.Instance.StartCoroutine(sd.handle);
        if (schedulers.ContainsKey(name))
        {
            Stop(name);
            _l.w("调度器停止调度并重新启动:" + name);
        }
        schedulers.Add(name, sd);

        return sd;
    }

    #endregion
}
