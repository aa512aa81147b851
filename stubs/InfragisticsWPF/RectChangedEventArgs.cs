// Stand-in for Infragistics WPF (Infragistics.RectChangedEventArgs): a change of rectangle, with the new one.
using System;
using System.Windows;

namespace Infragistics
{
    public class RectChangedEventArgs : EventArgs
    {
        public RectChangedEventArgs(Rect oldRect, Rect newRect)
        {
            NewRect = newRect;
        }

        public Rect NewRect { get; private set; }
    }
}
