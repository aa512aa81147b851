/*
 * Forwards view creation on a host window handle, resizing, cut/copy/paste commands and context
 * help lookup to the shared NanoControlWrapper singleton. The class keeps no state of its own, so
 * every instance drives the same wrapper view.
 */
using System;
using GalleVan.NanoApplication.ViewModel;
using GalleVan.NanoApplication.View;


namespace NanoApplication
{
    public class CNanoView
    {
        /// <summary>
        /// Passes the raw handle straight through; nothing here checks it or keeps it.
        /// </summary>
        public void CreateView(System.IntPtr hwnd)
        {
            NanoControlWrapper.Instance.CreateView(hwnd);
        }

        public void SetSize(int width, int height)
        {
            NanoControlWrapper.Instance.SetSize(width, height);
        }

        //NanoViewCommandHandler interface
        public void OnEditCut()

        {
            NanoControlWrapper.Instance.OnEditCut();
        }

        public void OnEditCopy()
        {
            NanoControlWrapper.Instance.OnEditCopy();
        }

        public void OnEditPaste()
        {
            NanoControlWrapper.Instance.OnEditPaste();
        }
      
        /// <summary>
        /// Returns the wrapper's context help value unchanged.
        /// </summary>
        public uint GetContextHelp()
        {
            return NanoControlWrapper.Instance.GetContextHelp();
        }
    }
}
