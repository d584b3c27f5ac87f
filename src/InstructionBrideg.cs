using System;

/// <summary>
/// 指令桥: carries received instructions from the network thread to the main thread.
/// </summary>
public class InstructionBrideg : IDisposable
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

    public void Dispose()
    {
        s_instance = null;
    }
}
