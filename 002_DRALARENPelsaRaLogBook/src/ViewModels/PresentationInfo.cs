/*
 * Observable display state of a condition cell: border highlight, selection flag and visibility.
 * One instance is shared by the matching cells of all rows, so a change shows everywhere.
 */
using System.Windows;
using System.Windows.Media;
using Microsoft.Practices.Prism.ViewModel;

namespace DRALAREN.PelsaRa.LogBook.ViewModels
{
    public class PresentationInfo : NotificationObject
    {
        private Brush _borderBrush;
        private bool _isSelected;
        /// <summary>
        /// Cells start visible, unselected and without a border brush.
        /// </summary>
        private bool _visible = true;

        public Brush BorderBrush
        {
            get { return _borderBrush; }
            set
            {
                // Each setter notifies only when the value actually changes, so repeated
                // assignments of the same value raise nothing.
                if (_borderBrush != value)
                {
                    _borderBrush = value;
                    RaisePropertyChanged(() => BorderBrush);
                }
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }

            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    RaisePropertyChanged(() => IsSelected);
                }
            }
        }

        public bool Visible
        {
            get { return _visible; }

            set
            {
                if (_visible != value)
                {
                    _visible = value;
                    RaisePropertyChanged(() => Visible);
                }
            }
        }
    }
}
