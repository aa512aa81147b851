/*
 * A grid that moves a child panel to its next layout when the panel asks for a new size. Each
 * child carries its own list of grid positions in an attached property. The container listens for
 * the bubbling request event from PanelContentControl, rotates that child's list and applies the
 * new first entry's row, column and spans. It also lifts the child above its siblings.
 */
namespace CommonControls {
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;

  public class PanelContainerControl : Grid {
    private static readonly DependencyProperty PanelSizesProperty =
        DependencyProperty.RegisterAttached(
            "InternalPanelSizes", typeof(PanelSizes), typeof(PanelContainerControl));

    public PanelContainerControl() {
      AddHandler(PanelContentControl.ChangeSizeRequiringEvent,
                 new RoutedEventHandler(OnChangeSizeRequiring));
    }
    #region Dependency Properties

    /// <summary>
    /// Creates and stores an empty list on first read, so callers get a list back rather than null.
    /// </summary>
    public static PanelSizes GetPanelSizes(DependencyObject obj) {
      var result = (PanelSizes)obj.GetValue(PanelSizesProperty);
      if (result == null) {
        result = new PanelSizes();
        SetPanelSizes(obj, result);
      }
      return result;
    }

    public static void SetPanelSizes(DependencyObject obj, PanelSizes value) {
      obj.SetValue(PanelSizesProperty, value);
    }

    #endregion Dependency Properties
    #region Event Handlers

    private void OnChangeSizeRequiring(object sender, RoutedEventArgs e) {
      var uiElement = e.OriginalSource as UIElement;
      // Only direct children react; a request bubbling up from a panel nested deeper is ignored
      // here.
      if ((uiElement != null) && Children.Contains(uiElement)) {
        PanelSizes panelSizes = GetPanelSizes(uiElement);
        if (panelSizes != null && panelSizes.Count > 0) {
          // The front entry is applied and moved to the back, so entries cycle. With [A, B], the
          // first request applies A and leaves [B, A], and the next request applies B.
          PanelSize newPanelSize = panelSizes[0];
          panelSizes.RemoveAt(0);
          panelSizes.Add(newPanelSize);
          // DefaultIfEmpty yields 0 when the panel is the only child, which gives it z-index 1.
          var maxZIndex =
              Children.OfType<UIElement>().Where(x => x != uiElement).Select(
                  x => Panel.GetZIndex(x)).DefaultIfEmpty().Max();
          Panel.SetZIndex(uiElement, maxZIndex + 1);

          Grid.SetRow(uiElement, newPanelSize.Row);
          Grid.SetRowSpan(uiElement, newPanelSize.RowSpan);
          Grid.SetColumn(uiElement, newPanelSize.Column);
          Grid.SetColumnSpan(uiElement, newPanelSize.ColumnSpan);
        }
      }
    }

    #endregion Event Handlers
  }

  #region Helper Classes

  public class PanelSize {
    /// <summary>
    /// Defaults place a panel in the top-left cell, spanning one row and one column.
    /// </summary>
    public PanelSize() {
      Row = 0;
      RowSpan = 1;
      Column = 0;
      ColumnSpan = 1;
    }

    public int Row { get; set; }
    public int RowSpan { get; set; }
    public int Column { get; set; }
    public int ColumnSpan { get; set; }
  }

  public class PanelSizes : System.Collections.Generic.List<PanelSize> {}

  #endregion Helper Classes
}
