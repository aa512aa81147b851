/*
 * Lets any caller raise PropertyChanged for a given name on this object; without subscribers
 * nothing happens.
 */
using System.ComponentModel;

namespace SmartTuneResults
{
  public class PropertyChangedNotifier : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;

    public void OnPropertyChanged( string name )
    {
      if ( PropertyChanged != null )
        PropertyChanged( this, new PropertyChangedEventArgs( name ) );
    }
  }
}
