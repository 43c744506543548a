/*
 * Carries a game message and up to two untyped payload values for the OnAction event, read-only
 * after construction.
 */
using System;

public class GameActionArgs : EventArgs
{
    public GameActionArgs(EMessage message, object data, object data2)
    {
        Message = message;
        Data = data;
        Data2 = data2;
    }

    public EMessage Message { get; private set; }
    public object Data { get; private set; }
    public object Data2 { get; private set; }
}
