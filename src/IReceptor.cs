/// <summary>
/// Instruction receivers: IReceptor takes received data and notifications, and IReceptorHandle is
/// the public Notify hook.
/// </summary>
internal interface IReceptor
{
    void ReceiveData(InstructData instructData);
    void NotifyHandle(InstructData instructData);
}

public interface IReceptorHandle
{
    void Notify(InstructData instructData);
}
