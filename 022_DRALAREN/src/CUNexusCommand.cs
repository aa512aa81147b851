using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// The instrument application that starts CUNexus is native code of this same (mixed-mode)
// assembly; its stand-in, ElanHost, is a program of its own.
[assembly: InternalsVisibleTo("ElanHost")]

internal partial class CUNexus
{
    /// <summary>
    /// Handler of MNexus.DoCommand: hands each Nexus command XML to the instrument application.
    /// </summary>
    public unsafe void ElanCommand(string command)
    {
        IntPtr text = Marshal.StringToHGlobalUni(command);
        try
        {
            Module1.CPKIWrap_ElanCommand(this.m_pDRALAREN, (char*)text.ToPointer());
        }
        finally
        {
            Marshal.FreeHGlobal(text);
        }
    }
}
