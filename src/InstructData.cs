/// <summary>
/// 指令: one message on its way to or from a server.
/// </summary>
public class InstructData
{
    public byte module;

    public short action;

    /// <summary>
    /// The encoded body.
    /// </summary>
    public IoBuffer data;

    /// <summary>
    /// The decoded body of a received message.
    /// </summary>
    public Message message;
}
