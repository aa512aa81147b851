using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

// Stand-in for the Win32 window functions and the sample panes of the native instrument
// application that 022 calls. Plain: each window is a handle with a control id, a check state and
// a text, kept here; the host program creates the panes and their controls.
public static unsafe partial class Module1
{
    public const uint BM_GETCHECK = 240;
    public const uint BM_SETCHECK = 241;

    /// <summary>The sample batch pane and the manual sample pane; the host program creates them.</summary>
    public static HWND__* hwndSampleBatchPane;
    public static HWND__* hwndSampleManualPane;

    private sealed class Window
    {
        public IntPtr Parent;
        public int Id;
        public uint Check;
        public string Text;
    }

    private static readonly Dictionary<IntPtr, Window> windows = new Dictionary<IntPtr, Window>();

    /// <summary>
    /// Stands in for CreateWindowEx: a window with the control id, child of parent (null for a
    /// top-level window).
    /// </summary>
    public static HWND__* CreateWindow(HWND__* parent, int id)
    {
        IntPtr handle = Marshal.AllocHGlobal(sizeof(HWND__));
        windows[handle] = new Window { Parent = (IntPtr)parent, Id = id, Text = string.Empty };
        return (HWND__*)handle;
    }

    /// <summary>Destroys the window and its children.</summary>
    public static void DestroyWindow(HWND__* hWnd)
    {
        foreach (IntPtr child in new List<IntPtr>(windows.Keys))
        {
            Window window;
            if (windows.TryGetValue(child, out window) && window.Parent == (IntPtr)hWnd)
            {
                DestroyWindow((HWND__*)child);
            }
        }
        if (windows.Remove((IntPtr)hWnd))
        {
            Marshal.FreeHGlobal((IntPtr)hWnd);
        }
    }

    /// <summary>The child of hDlg with the control id, or null.</summary>
    public static HWND__* GetDlgItem(HWND__* hDlg, int nIDDlgItem)
    {
        foreach (KeyValuePair<IntPtr, Window> window in windows)
        {
            if (window.Value.Parent == (IntPtr)hDlg && window.Value.Id == nIDDlgItem)
            {
                return (HWND__*)window.Key;
            }
        }
        return null;
    }

    /// <summary>Button messages only: BM_SETCHECK keeps wParam as the check state, BM_GETCHECK returns it.</summary>
    public static int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam)
    {
        Window window;
        if (!windows.TryGetValue((IntPtr)hWnd, out window))
        {
            return 0;
        }
        if (Msg == BM_SETCHECK)
        {
            window.Check = wParam;
        }
        return Msg == BM_GETCHECK ? (int)window.Check : 0;
    }

    public static int CheckDlgButton(HWND__* hDlg, int nIDButton, uint uCheck)
    {
        HWND__* item = GetDlgItem(hDlg, nIDButton);
        if (item == null)
        {
            return 0;
        }
        SendMessage(item, BM_SETCHECK, uCheck, 0);
        return 1;
    }

    public static uint IsDlgButtonChecked(HWND__* hDlg, int nIDButton)
    {
        HWND__* item = GetDlgItem(hDlg, nIDButton);
        return item == null ? 0 : (uint)SendMessage(item, BM_GETCHECK, 0, 0);
    }

    public static int SetDlgItemTextW(HWND__* hDlg, int nIDDlgItem, char* lpString)
    {
        HWND__* item = GetDlgItem(hDlg, nIDDlgItem);
        if (item == null)
        {
            return 0;
        }
        windows[(IntPtr)item].Text = new string(lpString);
        return 1;
    }
}
