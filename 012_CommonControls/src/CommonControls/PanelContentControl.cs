/*
 * A content control with a title and a splitter flag whose template can contain a button. Clicking
 * that button raises a bubbling ChangeSizeRequiring event, which PanelContainerControl handles to
 * move the panel. The dependency properties, the routed event and the default style key are all
 * registered once, in the static constructor.
 */
namespace CommonControls {
  using System.Windows;
  using System.Windows.Controls;

  [TemplatePart(Name = "PART_ChangeSizeRequiringButton", Type = typeof(Button))]
  public class PanelContentControl : ContentControl {
    #region Dependency Properties

    public static readonly DependencyProperty TitleProperty;
    public static readonly DependencyProperty ShowSplitterProperty;

    #endregion Dependency Properties

    #region Routed Events

    public static readonly RoutedEvent ChangeSizeRequiringEvent;

    #endregion Routed Events
    static PanelContentControl() {
      // Title defaults to an empty string and ShowSplitter to true.
      TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(PanelContentControl),
                                                  new UIPropertyMetadata(string.Empty));

      ShowSplitterProperty = DependencyProperty.Register("ShowSplitter", typeof(bool),
                                                         typeof(PanelContentControl),
                                                         new UIPropertyMetadata(true));

      // Bubbling lets an enclosing container catch the event from all its panels without
      // subscribing to each one.
      ChangeSizeRequiringEvent = EventManager.RegisterRoutedEvent(
          "ChangeSizeRequiring" // Event Name
          , RoutingStrategy.Bubble // Routing Strategy - bubbling or tunneling?
          , typeof(RoutedEventHandler) // handler type
          , typeof(PanelContentControl) // owner type
          );

      // Makes WPF look up the default style by this type. The template, including the button part,
      // comes from that style unless another style is set.
      DefaultStyleKeyProperty.OverrideMetadata(typeof(PanelContentControl),
                                               new FrameworkPropertyMetadata(
                                                   typeof(PanelContentControl)));
    }
    #region Properties
    public string Title {
      get { return (string)GetValue(TitleProperty); }
      set { SetValue(TitleProperty, value); }
    }

    public bool ShowSplitter {
      get { return (bool)GetValue(ShowSplitterProperty); }
      set { SetValue(ShowSplitterProperty, value); }
    }

    #endregion Properties

    #region Routed Events handlers

    /// <summary>
    /// Handlers go into the element's routed event store, so this event and AddHandler on
    /// ChangeSizeRequiringEvent reach the same handler list.
    /// </summary>
    public event RoutedEventHandler ChangeSizeRequiring {
      add { AddHandler(ChangeSizeRequiringEvent, value); }
      remove { RemoveHandler(ChangeSizeRequiringEvent, value); }
    }
    #endregion Routed Events handlers

    // Raising of Routed Events

    private void RaiseChangeSizeRequiringEvent() {
      RaiseEvent(new RoutedEventArgs(ChangeSizeRequiringEvent));
    }

    #region Overrides

    /// <summary>
    /// Runs each time a template is applied and hooks the button found in that template.
    /// </summary>
    public override void OnApplyTemplate() {
      base.OnApplyTemplate();

      //get references to template parts
      var button = GetTemplateChild("PART_ChangeSizeRequiringButton") as Button;

      // If the template has no element of that name, or that element is not a Button, no size
      // request can be raised from the UI.
      if (button != null) {
        button.Click += (sender, e) => RaiseChangeSizeRequiringEvent();
      }
    }

    #endregion Overrides
  }
}
