using System;

// Stand-in for the native instrument application's global functions that 022 calls (Module1 is
// where its native globals land). Plain: each one hands its call to what the host program set.
public static unsafe partial class Module1
{
    /// <summary>
    /// The instrument application's handling of a Nexus command. The host program sets it; it gets
    /// the CPKIWrap the command was handed to and the command XML.
    /// </summary>
    public static Action<IntPtr, string> NexusCommandHandler;

    /// <summary>
    /// Stands in for CPKIWrap::ElanCommand: the application takes one Nexus command XML (UTF-16).
    /// </summary>
    public static void CPKIWrap_ElanCommand(CPKIWrap* pThis, char* command)
    {
        Action<IntPtr, string> handler = NexusCommandHandler;
        if (handler != null)
        {
            handler((IntPtr)pThis, new string(command));
        }
    }
}
