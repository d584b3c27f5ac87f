using System;
using System.Collections.Concurrent;

/// <summary>
/// 指令桥: carries received instructions (and other results) from the network threads to the main
/// thread, where NotifyCenter.Tick runs them.
/// </summary>
public class InstructionBrideg : IReceptorHandle, IDisposable
{
    private static InstructionBrideg s_instance;
    public static InstructionBrideg Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new InstructionBrideg();
            }
            return s_instance;
        }
    }

    /// <summary>
    /// Static, so that threads reaching Instance while it is made share one queue.
    /// </summary>
    private static readonly ConcurrentQueue<Action> actions = new ConcurrentQueue<Action>();

    /// <summary>
    /// Any thread: the instruction goes to NotifyCenter on the main thread.
    /// </summary>
    public void Notify(InstructData instructData)
    {
        Post(() => NotifyCenter.Instance.Dispatch(instructData));
    }

    /// <summary>
    /// Any thread: action runs on the main thread.
    /// </summary>
    public void Post(Action action)
    {
        actions.Enqueue(action);
    }

    /// <summary>
    /// Main thread: runs what has arrived.
    /// </summary>
    public void Run()
    {
        Action action;
        while (actions.TryDequeue(out action))
        {
            action();
        }
    }

    public void Dispose()
    {
        actions.Clear();
        s_instance = null;
    }
}
