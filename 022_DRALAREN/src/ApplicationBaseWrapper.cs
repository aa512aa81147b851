/*
 * Abstract base for hosting a WPF page that sends clipboard edit commands to the element with
 * keyboard focus and follows the standard dispose pattern. Subclasses supply control setup, the
 * page, sizing, context help and the app id through abstract members. Initialize runs
 * InitializeControl, and cut, copy and paste all go through CutCopyOrPaste.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ATL;
using System.Windows.Interop;

#pragma warning disable 414, 3021

internal abstract class ApplicationBaseWrapper : IDisposable
{
    #region Managed

    public ApplicationBaseWrapper()
    {
    }

    /// <summary>
    /// An override that skips base.Initialize also skips InitializeControl.
    /// </summary>
    public virtual void Initialize()
    {
        InitializeControl();
    }

    HwndSource _hwndSource;

    #endregion

    #region Unmanaged

    public void OnEditCut()
    {
        this.CutCopyOrPaste(System.Windows.Input.ApplicationCommands.Cut);
    }

    public void OnUpdateEditCut()
    {
        System.Windows.UIElement focusedElement = (System.Windows.UIElement)Keyboard.FocusedElement;
    }

    public void OnEditCopy()
    {
        this.CutCopyOrPaste(System.Windows.Input.ApplicationCommands.Copy);
    }

    public void OnUpdateEditCopy()
    {
        System.Windows.UIElement focusedElement = (System.Windows.UIElement)Keyboard.FocusedElement;
    }

    public void OnEditPaste()
    {
        this.CutCopyOrPaste(System.Windows.Input.ApplicationCommands.Paste);
    }

    public void OnUpdateEditPaste()
    {
        System.Windows.UIElement focusedElement = (System.Windows.UIElement)Keyboard.FocusedElement;
    }

    /// <summary>
    /// Does nothing when no element has keyboard focus or the command cannot run on the focused
    /// element.
    /// </summary>
    protected void CutCopyOrPaste(System.Windows.Input.RoutedCommand command)
    {
        System.Windows.UIElement focusedElement = (System.Windows.UIElement)Keyboard.FocusedElement;

        // Checking CanExecute against the focused element raises the command only where a handler
        // accepts it.
        if (focusedElement != null && command.CanExecute(null, focusedElement))
        {
            command.Execute(focusedElement, null);
        }
    }

    #endregion

    IntPtr _hwndWPF;

    public abstract void InitializeControl();
    public abstract unsafe bg* GetAppId(bg* appId);
    public abstract void SetSize(int width, int height);
    public abstract uint GetContextHelp();

    protected abstract Page GetApplicationPage();
    protected abstract void InitializeAfterLoad();

    private void ReleaseResources()
    {
    }

    #region IDisposable Members

    /// <summary>
    /// Only a call from the public Dispose passes true, so ReleaseResources runs only then.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            ReleaseResources();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        // Tells the garbage collector that no finalizer needs to run for this object after
        // explicit disposal.
        GC.SuppressFinalize(this);
    }

    #endregion
}
