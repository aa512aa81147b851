// Stand-in for Infragistics WPF (Infragistics.Windows.DataPresenter.Events.InitializeCellValuePresenterEventArgs):
// the cell presenter a grid has just made.
using System;

namespace Infragistics.Windows.DataPresenter.Events
{
    public class InitializeCellValuePresenterEventArgs : EventArgs
    {
        public InitializeCellValuePresenterEventArgs(CellValuePresenter cellValuePresenter)
        {
            CellValuePresenter = cellValuePresenter;
        }

        public CellValuePresenter CellValuePresenter { get; private set; }
    }
}
