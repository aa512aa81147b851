/*
 * An observable point with X, Y and Intensity; unlike Point, each setter raises PropertyChanged on
 * every assignment, even when the value is unchanged.
 */
using System.ComponentModel;

namespace SmartTuneResults
{
  public class Point3D : INotifyPropertyChanged
  {
    #region Public Properties

    /// <summary>
    /// Gets or sets X property.
    /// </summary>
    [Localizable( false )]
    public double X
    {
      get => _x;
      set
      {
        _x = value;
        OnPropertyChanged( "X" );
      }
    }

    /// <summary>
    /// Gets or sets Y property.
    /// </summary>
    [Localizable( false )]
    public double Y
    {
      get => _y;
      set
      {
        _y = value;
        OnPropertyChanged( "Y" );
      }
    }

    /// <summary>
    /// Gets or sets Intensity property.
    /// </summary>
    [Localizable( false )]
    public double Intensity
    {
      get => _intensity;
      set
      {
        _intensity = value;
        OnPropertyChanged( "Intensity" );
      }
    }

    #endregion Public Properties

    #region Private Methods

    /// <summary>
    /// Passes the given name through unchecked; it must match a property name for bound listeners
    /// to refresh.
    /// </summary>
    private void OnPropertyChanged( string propertyName )
    {
      if ( PropertyChanged != null ) PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
    }

    #endregion Private Methods

    public event PropertyChangedEventHandler PropertyChanged;

    #region Private Fields

    /// <summary>
    /// Fields default to 0, so a new Point3D starts at the origin with zero intensity rather than
    /// NaN.
    /// </summary>
    double _x;
    double _y;
    double _intensity;

    #endregion Private Fields
  }
}
