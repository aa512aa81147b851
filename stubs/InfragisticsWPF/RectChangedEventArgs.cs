// Stand-in for Infragistics WPF (Infragistics.RectChangedEventArgs): the old and new rectangle of a change,
// such as a chart's zoom window.
using System;
using System.Windows;

namespace Infragistics
{
    public class RectChangedEventArgs : EventArgs
    {
        public RectChangedEventArgs(Rect oldRect, Rect newRect)
        {
            OldRect = oldRect;
            NewRect = newRect;
        }

        public Rect OldRect { get; private set; }

        public Rect NewRect { get; private set; }
    }
}
