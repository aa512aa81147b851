/*
 * A two-coordinate point that raises PropertyChanged only when a coordinate actually changes; both
 * coordinates start as NaN.
 */
using System.ComponentModel;

namespace SmartTuneResults
{
  public class Point : INotifyPropertyChanged
  {
    private double _x = double.NaN;
    private double _y = double.NaN;

    /// <summary>
    /// Leaves both coordinates NaN.
    /// </summary>
    private Point()
    {
    }

    public Point( double x, double y )
    {
      X = x;
      Y = y;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    [Localizable( false )]
    public double X
    {
      get => _x;
      set
      {
        // NaN never equals itself, so assigning NaN to a NaN coordinate still notifies.
        if ( _x == value )
          return;

        _x = value;
        Notify( "X" );
      }
    }

    [Localizable( false )]
    public double Y
    {
      get => _y;
      set
      {
        if ( _y == value )
          return;

        _y = value;
        Notify( "Y" );
      }
    }

    /// <summary>
    /// Raises nothing when no handler is attached.
    /// </summary>
    private void Notify( string propertyName )
    {
      if ( PropertyChanged != null )
        PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
    }
  }
}
