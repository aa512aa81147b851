using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Infragistics.Windows.Reporting;
using Reporter.Formatting.ReporterCalibration;
using Torsano.Elan.CommandClient;

namespace Reporter.ReporterCalibration.Views
{
    /// <summary>
    /// UI Control that displays header information like Print and Maximize buttons.  
    /// Also it is responsible for constructing reports for printing.    
    /// </summary>
    public partial class Header
    {
        /// <summary>
        /// Four bitmaps are grouped per report section, and PutBitmapsInReportSection lays them out
        /// two by two.
        /// </summary>
        private const int TableRows = 4;
        private const double EnableOpacity = 1d;
        private const double DisableOpacity = 0.4;

        /// <summary>
        /// Null until SetPrintView is called; OnPrint does nothing while it is null.
        /// </summary>
        private Visual _printableView;
        private List<Visual> _hideUiElementsOnPrint;
        private ReporterController _reporterController;
        private readonly ToolTip _printBtnToolTip;

        /// <summary>
        /// Constructor for the calibration Header.
        /// </summary>
        public Header()
        {
            InitializeComponent();
            SetupUiElements();
            _printBtnToolTip = new ToolTip {Content = CalibrationStrings.PrintButtonToolTip};
        }

        /// <summary>
        /// Sets language specific text on UI elements.
        /// </summary>
        private void SetupUiElements()
        {
            CalibrationPanelLabel.Content = CalibrationStrings.CalibrationPanelLabel;
            PrintButton.Focusable = false;
            PrintButton.Content = CalibrationStrings.PrintButtonLabel;
            // The maximize button starts dimmed until it is enabled.
            SetFullSizeButtonEnableColor(false);
        }

        /// <summary>
        /// Event Handler for the Print button.
        /// </summary>
        private void OnPrint(object sender, RoutedEventArgs e)
        {
            // Print is a no-op until SetPrintView has supplied a view.
            if (_printableView == null)
            {
                return;
            }

            var report = new Report();
          
            // Only a WrapPanel is split into bitmap groups; any other visual goes into the report
            // as a single section.
            if (_printableView is WrapPanel)
            {
                // This is the WrapPanel containing the border with all the Controls in it.  
                // We  will create a report section from each child, and display them
                // in a grid.

                var calibWrapPanel = _printableView as WrapPanel;
                PlaceChildrenInUniform(calibWrapPanel, report);
            }
            else
            {
                AddElementToReportSection(_printableView, report);
            }

            // Mosaic pagination spreads content wider than a page onto further pages instead of
            // clipping it.
            report.ReportSettings.HorizontalPaginationMode = HorizontalPaginationMode.Mosaic;

            try
            {
                // Elements are hidden just before printing; the finally block shows them again
                // whether printing succeeds or throws.
                SetUiElementsVisibility(_hideUiElementsOnPrint, Visibility.Hidden);
                report.Print();
            }
            catch (Exception)
            {
                // Printing errors are ignored.
                return;
            }
            finally
            {
                SetUiElementsVisibility(_hideUiElementsOnPrint, Visibility.Visible);
            }            
        }

        /// <summary>
        /// Creates a bitmaps of UI elements and then places the Bitmaps in a report. The reason for this is to solve an issue with TestControls
        /// printing outside the border.  With a bitmap, the border and the test controls will remain together.
        /// </summary>
        /// <param name="calibWrapPanel">The WrapPanel that contains children to print.</param>
        /// <param name="reportObj">The report object.</param>
        private void PlaceChildrenInUniform(WrapPanel calibWrapPanel, Report reportObj)
        {
            var bitmaps = new List<RenderTargetBitmap>();
            var remaining = 0;
            // Counts every child, not only Borders. For example, 10 children give 2 full groups
            // with 2 remaining.
            var childrenRows = Math.DivRem(calibWrapPanel.Children.Count, TableRows, out remaining);

            for (var i = 0; i < calibWrapPanel.Children.Count; i++)
            {
                var child = (calibWrapPanel.Children[i] as Border);

                if (child != null)
                {
                    var bmp = CreateBitmapOfChild(child);
                    bitmaps.Add(bmp);

                    // A group is emitted only while full groups are still owed. With 10 children,
                    // sections are emitted after the 4th and 8th Borders.
                    if (bitmaps.Count == TableRows && childrenRows > 0)
                    {
                        // We have a full row
                        childrenRows--;
                        // The last child's desired size sets the cell size for the whole group, so
                        // children are expected to share one size.
                        var uniformGrid = PutBitmapsInReportSection(bitmaps, child.DesiredSize.Width, child.DesiredSize.Height);
                        AddElementToReportSection(uniformGrid, reportObj);

                        bitmaps.Clear();
                    }
                    else if (childrenRows == 0)
                    {
                        if (remaining > 0)
                        {
                            remaining--;
                        }

                        if (remaining == 0)
                        {
                            // we are at the end so just put ths in and quit.
                            var uniformGrid = PutBitmapsInReportSection(bitmaps, child.DesiredSize.Width, child.DesiredSize.Height);
                            AddElementToReportSection(uniformGrid, reportObj);
                            bitmaps.Clear();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Places the bitmaps within a UniformGrid, so that the bitmap can fit better when displayed.
        /// </summary>
        private UniformGrid PutBitmapsInReportSection(List<RenderTargetBitmap> bitmaps, double width, double height)
        {
            // Twice the cell size in each direction gives a 2x2 grid, so four bitmaps fill it
            // exactly.
            var uniformGrid = new UniformGrid
            {
                Width = width*2,
                Height = height*2,
            };

            foreach (var bitmap in bitmaps)
            {
                // Each bitmap becomes a Border background, so it stretches to the given cell size.
                var r = new Border
                {
                    Width = width,
                    Height = height,
                    Background = new ImageBrush(bitmap),
                };

                uniformGrid.Children.Add(r);
            }

            return uniformGrid;
        }
       
        /// <summary>
        /// Creates a bitmap of the Control of a child Control. 
        /// </summary>
        private RenderTargetBitmap CreateBitmapOfChild(Border child)
        {
            // Get the size of the Visual and its descendants.
            var rect = VisualTreeHelper.GetDescendantBounds(child);

            // Make a DrawingVisual to make a screen representation of the Control.
            // Make a bitmap and draw the Visual to it.
            var rtb = new RenderTargetBitmap((int)rect.Width, (int)rect.Height, 96, 96, PixelFormats.Pbgra32);

            // Make a drawing Visual to get a Visual. This will then be rendered to a RenderTargetBitmap and put to print.
            DrawingVisual drawing = new DrawingVisual();

            using (DrawingContext dc = drawing.RenderOpen())
            {
                // Drawing through a VisualBrush at the origin renders the child without its offset
                // inside the panel.
                VisualBrush vb = new VisualBrush(child);
                dc.DrawRectangle(vb, null, new Rect(new Point(), rect.Size));
            }

            // The bitmap is a snapshot, so later changes to the child do not show in the printed
            // report.
            rtb.Render(drawing);

            return rtb;
        }


        /// <summary>
        /// Embeds a Section in a Report.
        /// </summary>
        private static void AddElementToReportSection(Visual uiElement, Infragistics.Windows.Reporting.Report reportObj)
        {
            var embedSectionReports = new EmbeddedVisualReportSection(uiElement);
            reportObj.Sections.Add(embedSectionReports);
        }

        /// <summary>
        /// Hides or shows the given UI elements while printing.
        /// </summary>
        /// <param name="elementsOnPrint">The elements to show or hide.</param>
        /// <param name="setVisibility">The mode to set the buttons(Show/Hide).</param>
        private static void SetUiElementsVisibility(List<Visual> elementsOnPrint, Visibility setVisibility)
        {
            UiElementVisibilty.SetElementsVisibility(elementsOnPrint, setVisibility);
        }

        /// <summary>
        /// Sets the UI element to be printed. 
        /// </summary>
        /// <param name="reporterCalibrationView">The element to print.</param>
        /// <param name="listHideableUiElements">The elements hidden while printing.</param>
        public void SetPrintView(Visual reporterCalibrationView, List<Visual> listHideableUiElements)
        {
            // The list is kept by reference; changes the caller makes later still apply at print
            // time.
            _hideUiElementsOnPrint = listHideableUiElements;
            _printableView = reporterCalibrationView;
        }

        /// <summary>
        /// Attaches the global Reporter controller to this view.
        /// </summary>
        /// <param name="reporterController">The Reporter controller.</param>
        public void AttachController(ReporterController reporterController)
        {
            _reporterController = reporterController;
            // Subscribing again on a repeat call adds another handler, so the tooltip would be set
            // more than once per event.
            _reporterController.SetToolTipEvent += ReporterControllerSetToolTipEvent;
        }

        /// <summary>
        /// Sets or clears the print button tool tip.
        /// </summary>
        /// <param name="eventArgs">Represents whether the tool tip is shown or not</param>
        private void ReporterControllerSetToolTipEvent(BoolEventArgs eventArgs)
        {
            // Passing null removes the tooltip. The button shows its tooltip even while disabled,
            // as set in the XAML.
            PrintButton.ToolTip = eventArgs.Value ? _printBtnToolTip : null;
        }

        /// <summary>
        /// Event Handler for the Full Sized Header button.
        /// </summary>
        private void FullSizeHeaderButtonClick(object sender, RoutedEventArgs e)
        {
            // Requires AttachController to have been called first; otherwise _reporterController
            // is null here.
            _reporterController.SetEventDisplayCalibrationPanelFullsize();
        }

        /// <summary>
        /// Sets the opacity of the full size button depending on the parameter. Enabled is
        /// full opacity and disabled the button opacity is 40%.
        /// </summary>
        /// <param name="enableButton">True for fully opaque and false for 40% opacity.</param>
        public void SetFullSizeButtonEnableColor(bool enableButton)
        {
            double opacity = enableButton ? EnableOpacity : DisableOpacity;
            // Assigns the opacity only when it differs, avoiding a redundant property change.
            if (MaximizeCalibrationPanelButton.Opacity != opacity)
            {
                MaximizeCalibrationPanelButton.Opacity = opacity;
            }
        }
    }
}
