/*
 * Bindable item that pairs an arbitrary Type object with a display Name and a ListIndex. Each
 * setter stores the new value and raises PropertyChanged only when that value differs from the
 * current one.
 */
using System.ComponentModel;

namespace CommonControls.Utility
{
    public class DisplayValueItem : INotifyPropertyChanged
    {
        private object _Type;

        private string _Name;

        private int _ListIndex;

        /// <summary>
        /// Starts with an empty handler, so the setters can raise the event without a null check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (sender, e) => { };

        public DisplayValueItem()
        {
        }

        public DisplayValueItem(
            object _type,
            string _name,
            int _listIndex)
        {
            // Assigns through the setters, so each argument that differs from the default raises
            // PropertyChanged before anyone can have subscribed.
            this.Type = _type;
            this.Name = _name;
            this.ListIndex = _listIndex;
        }

        public object Type
        {
            get
            {
                return this._Type;
            }
            set
            {
                // Because Type is an object, != compares references, so two separately boxed equal
                // values, such as two boxed 5s, still count as a change.
                if (this._Type != value)
                {
                    this._Type = value;
                    this.PropertyChanged(this, new PropertyChangedEventArgs(nameof(this.Type)));
                }
            }
        }

        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                // String != compares contents, so assigning an equal string raises no event.
                if (this._Name != value)
                {
                    this._Name = value;
                    this.PropertyChanged(this, new PropertyChangedEventArgs(nameof(this.Name)));
                }
            }
        }

        public int ListIndex
        {
            get
            {
                return this._ListIndex;
            }
            set
            {
                if (this._ListIndex != value)
                {
                    this._ListIndex = value;
                    this.PropertyChanged(this, new PropertyChangedEventArgs(nameof(this.ListIndex)));
                }
            }
        }
    }
}
