// Stand-in for the Win32 window handle type (HWND) of the native instrument application, as its
// managed layer (022) sees it. Plain: a handle only; Module1's window functions keep the state.
public struct HWND__
{
    public int unused;
}
