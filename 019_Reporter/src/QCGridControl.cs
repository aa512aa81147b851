/*
 * Shows QC results in an Infragistics UltraGrid as a hierarchy of bands: a root band, category
 * bands, per-sample data bands and italic child bands of derived statistics. When the layout is
 * initialised, each band's key is classified and the band is passed to a setup method. That method
 * hides columns, fixes headers, applies persisted display options and gives every column an editor
 * that pairs a row formatter with a number formatter whose decimal places depend on the band. Row
 * initialisation then sets row colours (data rows from their table row index, child rows from the
 * value cached in their parent's Tag) and restores each band's remembered expanded or collapsed
 * state. Widths the user sets are recorded by visible column index in QcColumnWidths and reapplied
 * on every layout. AttachController has to run before the grid lays out, because it creates
 * QcColumnWidths and subscribes to the controller events that unbind the data source and bind it
 * again around data injection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Torsano.Elan.CommandClient;

namespace Reporter
{
    public class QcGridControl : CommonGridControl
    {
        /// <summary>
        /// Takes no arguments, so listeners query the grid themselves for what is selected.
        /// </summary>
        public delegate void RowSelectedDelegate();

        /// <summary>
        /// Raised after every selection change, and also on each grid invalidation while at least
        /// one row is selected, so one selection can raise it many times.
        /// </summary>
        public event RowSelectedDelegate RowSelected;
        /// <summary>
        /// Null until AttachController runs. It is keyed by visible column index, not by band, so
        /// one stored width applies to that position in every data band.
        /// </summary>
        public QcColumnWidths QcColumnWidths { get; private set; }

        /// <summary>
        /// Fixed widths for the category label column. UltraGridAfterColPosChanged restores them
        /// after any user resize, so a category column cannot keep another width.
        /// </summary>
        private const int CategoryColumnWidth = 259;
        private const int CategoryQcStdParentColumnWidth = 240;
        private const int CategoryLabelFontSize = 10;

        /// <summary>
        /// Builds the number formatter for a child band. SetupChildBand calls whichever factory is
        /// held in _selectedGridFormater.
        /// </summary>
        private delegate GridFormatter CreateGridFormatter(UltraGridBand band);
        /// <summary>
        /// Shared between UltraGridInitializeLayout and SetupChildBand: each branch that calls
        /// SetupChildBand assigns this first, otherwise the previous band's formatter would be
        /// reused.
        /// </summary>
        private CreateGridFormatter _selectedGridFormater;

        /// <summary>
        /// Decimal places for the three calibration statistics; UltraGridInitializeLayout picks one
        /// by the calibration band's key.
        /// </summary>
        private const int SlopeDecimalPlaces = 5;
        private const int InterceptDecimalPlaces = 2;
        private const int CorrelationCoefficientDecimalPlaces = 6;
        /// <summary>
        /// Maps a band key to the last expanded state seen for that band. It persists across data
        /// source rebinds and is cleared only by ResetGrid; a missing key counts as expanded.
        /// </summary>
        private Dictionary<string, bool> CategoryExpansionMap { get; set; }

        public QcGridControl()
        {
            UltraGrid.AfterRowExpanded += UltraGridAfterRowExpanded;
            UltraGrid.AfterRowCollapsed += UltraGridAfterRowCollapsed;
            UltraGrid.AfterSelectChange += UltraGridAfterSelectChanged;
            UltraGrid.Invalidated += UltraGridInvalidated;
            CategoryExpansionMap = new Dictionary<string, bool>();
        }

        /// <summary>
        /// Invalidation happens on repaints, so this path keeps RowSelected listeners current even
        /// when the selection itself did not change.
        /// </summary>
        private void UltraGridInvalidated(object sender, InvalidateEventArgs e)
        {
            if (NumberOfSelectedRows > 0)
            {
                RowSelected?.Invoke();
            }
        }

        private void UltraGridAfterSelectChanged(object sender, AfterSelectChangeEventArgs e)
        {
            RowSelected?.Invoke();
        }

        private void UltraGridAfterRowCollapsed(object sender, RowEventArgs e)
        {
            UpdateExpansionMap(e);
        }

        private void UltraGridAfterRowExpanded(object sender, RowEventArgs e)
        {
            UpdateExpansionMap(e);
        }

        /// <summary>
        /// State is stored per band key rather than per row, so expanding or collapsing any row of
        /// a band sets the state later applied to every row of that band. The last event wins.
        /// </summary>
        private void UpdateExpansionMap(RowEventArgs e)
        {
            if (!CategoryExpansionMap.ContainsKey(e.Row.Band.Key))
            {
                CategoryExpansionMap.Add(e.Row.Band.Key, e.Row.Expanded);    
            }
            else
            {
                CategoryExpansionMap[e.Row.Band.Key] = e.Row.Expanded;
            }
        }

        /// <summary>
        /// Besides wiring events, this creates QcColumnWidths from the persistence settings;
        /// SetColumnWidth and UltraGridAfterColPosChanged depend on it being set.
        /// </summary>
        public override void AttachController(ReporterController reporterController, ReporterPersistenceType reporterPersistenceType)
        {
            ReporterController = reporterController;
            ReporterController.AfterInjection += ReporterControllerAfterInjection;
            ReporterController.BeforeInjection += ReporterControllerBeforeInjection;
            ReporterController.RefreshSampleGrid += ToggleDataSource;
            ReporterController.AddingOrRemovingTable += TakeDataSourceOffline;
            ReporterPersistenceType = reporterPersistenceType;
            QcColumnWidths = new QcColumnWidths(ReporterPersistenceType);
        }

        /// <summary>
        /// Runs whenever the grid builds its layout, including after each data source rebind, so
        /// every band is configured again from the current persistence settings.
        /// </summary>
        protected override void UltraGridInitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // Any column never given a width keeps this 1-pixel default. SetColumnWidth only sizes
            // visible columns of data and child bands.
            e.Layout.Override.DefaultColWidth = 1;
            e.Layout.Override.RowSizing = RowSizing.AutoFree;

            foreach (var band in e.Layout.Bands.Cast<UltraGridBand>())
            {
                // Column 0 is hidden in every band, before the band-specific setup runs.
                band.Columns[0].Hidden = true;
                switch (ReporterBandHelper.GetBandType(band.Key))
                {
                    case BandType.Root:
                        band.Indentation = 0;
                        band.ColHeadersVisible = false;
                        break;
                    case BandType.QcStdCategory:
                    case BandType.QcBlankStdCalibrationCategory:
                    case BandType.QcSpikeCategory:
                    case BandType.QcDilutionCategory:
                    case BandType.QcDuplicateCategory:
                        SetupQcCategoryBand(band);
                        break;
                    case BandType.QcStdParentCategory:
                        SetupQcStdParentCategoryBand(band);
                        break;
                    case BandType.QcStdData:
                        SetupQcStdDataBand(band);
                        break;
                    case BandType.QcRsdData:
                        SetupRsdBand(band);
                        break;
                    case BandType.QcSdData:
                        // Assigning the factory before SetupChildBand is the required order;
                        // SetupChildBand invokes it at once.
                        _selectedGridFormater = CreateSdGridFormatter;
                        SetupChildBand(band);
                        break;
                    case BandType.QcPercentRecoveryData:
                    case BandType.QcStdPercentRecoveryData:
                    case BandType.QcPercentDifferenceData:
                        // All three percentage-style bands use the same formatter, which applies
                        // the percent recovery decimal places setting.
                        _selectedGridFormater = CreatePercentRecoveryGridFormatter;
                        SetupChildBand(band);
                        break;
                    // Calibration rows share one band type, so the key decides the statistic. A
                    // key that is neither a slope nor an intercept band falls through to the
                    // correlation coefficient formatter.
                    case BandType.QcCalibration:
                        if (ReporterBandHelper.IsCalibrationSlopeBand(band.Key))
                        {
                            _selectedGridFormater = CreateSlopeGridFormatter;
                        }
                        else if (ReporterBandHelper.IsCalibrationInterceptBand(band.Key))
                        {
                            _selectedGridFormater = CreateInterceptGridFormatter;
                        }
                        else
                        {
                            _selectedGridFormater = CreateCorrelationCoefficientGridFormatter;
                        }
                        SetupChildBand(band);
                        break;
                    case BandType.QcBlankStdCalibration:
                        SetupQcBlankStdCalibrationBand(band);
                        break;
                    case BandType.QcSpike:
                    case BandType.QcDilution:
                    case BandType.QcDuplicate:
                        SetupQcPairSampleBand(band);
                        break;
                    default:
                        break;
                }
            }
        }

        private GridFormatter CreateSdGridFormatter(UltraGridBand band)
        {
            return new SdGridFormatter(ReporterControl.MaxCharacters, ReporterPersistenceType.SdDecimalPlaces);
        }

        /// <summary>
        /// Builds an RsdGridFormatter, but with the percent recovery decimal places rather than the
        /// RSD setting used in SetupRsdBand.
        /// </summary>
        private GridFormatter CreatePercentRecoveryGridFormatter(UltraGridBand band)
        {
            return new RsdGridFormatter(ReporterControl.MaxCharacters, ReporterPersistenceType.PercentRecoveryDecimalPlaces);
        }

        private static GridFormatter CreateSlopeGridFormatter(UltraGridBand band)
        {
            return new GridFormatter(ReporterControl.MaxCharacters, SlopeDecimalPlaces);
        }

        private static GridFormatter CreateInterceptGridFormatter(UltraGridBand band)
        {
            return new GridFormatter(ReporterControl.MaxCharacters, InterceptDecimalPlaces);
        }

        private static GridFormatter CreateCorrelationCoefficientGridFormatter(UltraGridBand band)
        {
            return new GridFormatter(ReporterControl.MaxCharacters, CorrelationCoefficientDecimalPlaces);
        }

        /// <summary>
        /// Category bands show only a label row: the parent relation column is hidden, and the
        /// child relation column is fixed at CategoryColumnWidth. The label spans two columns and
        /// does not change appearance when selected.
        /// </summary>
        private static void SetupQcCategoryBand(UltraGridBand band)
        {
            band.ColHeadersVisible = false;
            band.Columns[QcTableDefinitions.DataRelationParent].Hidden = true;
            band.Columns[QcTableDefinitions.DataRelationChild].Header.Fixed = true;
            band.Columns[QcTableDefinitions.DataRelationChild].Width = CategoryColumnWidth;
            band.Columns[QcTableDefinitions.CategoryLabelColumn].CellAppearance.FontData.SizeInPoints = CategoryLabelFontSize;
            band.Override.SelectedAppearancesEnabled = DefaultableBoolean.False;
            band.Columns[QcTableDefinitions.CategoryLabelColumn].ColSpan = 2;
        }

        /// <summary>
        /// Applies the common category setup first, then narrows the child relation column.
        /// Reversing the two calls would leave the wider common width in place.
        /// </summary>
        private static void SetupQcStdParentCategoryBand(UltraGridBand band)
        {
            SetupQcCategoryBand(band);
            band.Columns[QcTableDefinitions.DataRelationChild].Width = CategoryQcStdParentColumnWidth;
        }

        /// <summary>
        /// QC standard data rows hide their RSD and percent recovery columns, which are shown
        /// instead in their own child bands. Concentrations are formatted with the concentration
        /// decimal places setting.
        /// </summary>
        private void SetupQcStdDataBand(UltraGridBand band)
        {
            band.Indentation = 0;
            band.Columns[QcStdsTableDefinitions.RsdColumn].Hidden = true;
            band.Columns[QcStdsTableDefinitions.PercentRecoveryColumn].Hidden = true;

            SetupBandCommon(band, 
                new CustomEditorWithText(
                    new Infragistics.Win.UltraWinEditors.DefaultEditorOwner(
                        new Infragistics.Win.UltraWinEditors.DefaultEditorOwnerSettings()), 
                        new UltraGridFormatterQc(ReporterController), 
                        new GridFormatter(ReporterControl.MaxCharacters, ReporterPersistenceType.ConcentrationDecimalPlaces)));
        }

        /// <summary>
        /// Spike, dilution and duplicate rows hide the percent difference and QC type columns and
        /// format values with the percent recovery decimal places. Sample IDs may wrap onto several
        /// lines.
        /// </summary>
        private void SetupQcPairSampleBand(UltraGridBand band)
        {
            band.Columns[QcPairSampleTableDefinitions.QcPercentDifferenceColumn].Hidden = true;
            band.Columns[QcTableDefinitions.QcTypeColumn].Hidden = true;

            SetupBandCommon(band, 
                new CustomEditorWithText(
                    new Infragistics.Win.UltraWinEditors.DefaultEditorOwner(
                        new Infragistics.Win.UltraWinEditors.DefaultEditorOwnerSettings()), 
                        new UltraGridFormatterBase(ReporterController), 
                        new RsdGridFormatter(ReporterControl.MaxCharacters, ReporterPersistenceType.PercentRecoveryDecimalPlaces)));
            
            band.Columns[QcTableDefinitions.SampleIdColumn].CellMultiLine = DefaultableBoolean.True;
        }

        /// <summary>
        /// Every derived statistic column is hidden, so only raw analyte data remains visible. The
        /// units are read from the header before RemoveIntensitiesUnitsFromHeader strips that text,
        /// so the two calls must stay in this order.
        /// </summary>
        private void SetupQcBlankStdCalibrationBand(UltraGridBand band)
        {
            band.Columns[QcBlankStdSampleTableDefinitions.RsdColumn].Hidden = true;
            band.Columns[QcBlankStdSampleTableDefinitions.PercentRecoveryColumn].Hidden = true;
            band.Columns[QcBlankStdSampleTableDefinitions.SdColumn].Hidden = true;
            band.Columns[QcBlankStdSampleTableDefinitions.SlopeColumn].Hidden = true;
            band.Columns[QcBlankStdSampleTableDefinitions.InterceptColumn].Hidden = true;
            band.Columns[QcBlankStdSampleTableDefinitions.CorrelationCoefficientColumn].Hidden = true;
            band.Columns[QcTableDefinitions.QcTypeColumnName].Hidden = true;

            // Passed to the editor together with the persistence settings, so cells can format
            // intensities in the unit the header named.
            var units = GetIntensitiesUnits(band);
            
            SetupBandCommon(band, 
                new CustomEditorWithText(
                    new Infragistics.Win.UltraWinEditors.DefaultEditorOwner(
                        new Infragistics.Win.UltraWinEditors.DefaultEditorOwnerSettings()), 
                        new UltraGridFormatterBase(ReporterController), 
                        ReporterPersistenceType, units));

            RemoveIntensitiesUnitsFromHeader(band);
        }

        /// <summary>
        /// Only the analyte data column's header is inspected. Counts-per-second wins if both unit
        /// strings appear, and an empty string is returned when neither does.
        /// </summary>
        private static string GetIntensitiesUnits(UltraGridBand band)
        {
            var fullCaption = band.Columns[QcBlankStdSampleTableDefinitions.AnalyteDataColumn].Header.Caption;

            if (fullCaption.ToLower().Contains(Strings.IntensityUnitsCps))
                return Strings.IntensityUnitsCps;

            if (fullCaption.ToLower().Contains(Strings.IntensityUnitsCounts))
                return Strings.IntensityUnitsCounts;

            return "";
        }
        
        /// <summary>
        /// From the analyte data column to the last column, each caption is truncated at the first
        /// occurrence of the split string. For example, if the split string begins at index 4, only
        /// the first four characters are kept. Captions without it are left as they are.
        /// </summary>
        private static void RemoveIntensitiesUnitsFromHeader(UltraGridBand band)
        {
            for (var i = QcBlankStdSampleTableDefinitions.AnalyteDataColumn; i < band.Columns.Count; i++)
            {
                var caption = band.Columns[i].Header.Caption;

                if (caption.Contains(QcBlanksStdsSample.SplitString))
                {
                    var beginOfUnits = caption.IndexOf(QcBlanksStdsSample.SplitString);
                    var modifiedCaption = caption.Remove(beginOfUnits);
                    band.Columns[i].Header.Caption = modifiedCaption;
                }
            }
        }

        /// <summary>
        /// Shared setup for data bands. All visibility flags must be settled before the final loop,
        /// because SetColumnWidth skips hidden columns and header colouring applies only to visible
        /// ones.
        /// </summary>
        private void SetupBandCommon(UltraGridBand band, CustomEditorWithText customEditorWithText)
        {
            band.Columns[QcTableDefinitions.QcStatusColumn].Hidden = true;
            band.Columns[QcTableDefinitions.TableRowIndexColumn].Hidden = true;

            band.Columns[QcTableDefinitions.SampleIdColumn].CellAppearance.TextHAlign = HAlign.Left;
            band.Columns[QcTableDefinitions.SampleTypeColumn].CellAppearance.TextHAlign = HAlign.Right;
            band.Columns[QcTableDefinitions.SampleTypeColumn].Hidden = !ReporterPersistenceType.DisplayReprocessedColumn;
            band.Columns[QcTableDefinitions.AcquisitionTimeColumn].CellAppearance.TextHAlign = HAlign.Left;
            band.Columns[QcTableDefinitions.AcquisitionTimeColumn].Hidden = !ReporterPersistenceType.DisplayAcquisitionDateTime;

            // The signed-by, reviewed-by and approval columns appear only when both the persisted
            // display option and the challenging setting are on.
            band.Columns[QcTableDefinitions.SignedByColumn].Hidden = !ReporterPersistenceType.DisplaySignedBy || !ESSettings.IsChallengingEnabled;
            band.Columns[QcTableDefinitions.SignedByColumn].CellAppearance.TextHAlign = HAlign.Left;
            band.Columns[QcTableDefinitions.QCReviewedByColumn].Hidden = !ReporterPersistenceType.DisplayReviewedBy || !ESSettings.IsChallengingEnabled;
            band.Columns[QcTableDefinitions.QCReviewedByColumn].CellAppearance.TextHAlign = HAlign.Left;
            band.Columns[QcTableDefinitions.ApprovalStatusColumn].Hidden = !ReporterPersistenceType.DisplayApprovedBy || !ESSettings.IsChallengingEnabled;
            band.Columns[QcTableDefinitions.ApprovalStatusColumn].CellAppearance.TextHAlign = HAlign.Left;

            SetupRowIndexNumberColumn(band.Columns[QcTableDefinitions.RowIndexNumberColumn]);

            // Fixed headers keep the identifying columns in view while the analyte columns scroll
            // horizontally.
            band.Columns[QcTableDefinitions.SampleIdColumn].Header.Fixed = true;
            band.Columns[QcTableDefinitions.SampleTypeColumn].Header.Fixed = true;
            band.Columns[QcTableDefinitions.SampleTypeColumn].LockedWidth = true;
            band.Columns[QcTableDefinitions.AcquisitionTimeColumn].Header.Fixed = true;
            band.Columns[QcTableDefinitions.SignedByColumn].Header.Fixed = true;
            band.Columns[QcTableDefinitions.QCReviewedByColumn].Header.Fixed = true;
            band.Columns[QcTableDefinitions.ApprovalStatusColumn].Header.Fixed = true;

            // Data rows never show an expansion indicator; their statistic child bands are opened
            // through the category expansion state instead.
            band.Override.ExpansionIndicator = ShowExpansionIndicator.Never;
            band.Override.RowAppearance.TextHAlign = HAlign.Center;

            foreach (var column in band.Columns)
            {
                SetColumnWidth(column);
                column.Editor = customEditorWithText;
                // Each visible header is coloured by the analyte mode the controller reports for
                // that band key and column key.
                if (column.Hidden == false)
                {
                    column.Header.Appearance.BackColor = GetModeColour(ReporterController.GetAnalyteModeQcGrid(column.Band.Key, column.Key));
                }
            }
        }

        /// <summary>
        /// Calls whatever factory UltraGridInitializeLayout stored last, passing it this band, to
        /// build the number formatter. This keeps one setup path for SD, percentage and calibration
        /// bands.
        /// </summary>
        private void SetupChildBand(UltraGridBand band)
        {
            SetupCommonChildBand(band,
                    new CustomEditorWithText(
                        new Infragistics.Win.UltraWinEditors.DefaultEditorOwner(
                            new Infragistics.Win.UltraWinEditors.DefaultEditorOwnerSettings()), 
                            new UltraGridFormatterPercentRecovery(ReporterController), 
                            _selectedGridFormater(band)));
        }

        /// <summary>
        /// Child statistic rows sit under their data row with no headers and italic centred text.
        /// The same fixed and visibility rules as SetupBandCommon keep their columns aligned with
        /// the parent's, but no header colouring is applied.
        /// </summary>
        private void SetupCommonChildBand(UltraGridBand band, CustomEditorWithText customEditorWithText)
        {
            band.Indentation = 0;
            band.ColHeadersVisible = false;
            band.Override.RowAppearance.TextHAlign = HAlign.Center;
            band.Override.RowAppearance.FontData.Italic = DefaultableBoolean.True;

            band.Columns[QcTableDefinitions.QcStatusColumn].Hidden = true;

            band.Columns[QcTableDefinitions.SampleIdColumn].Header.Fixed = true;
            band.Columns[QcTableDefinitions.SampleTypeColumn].Header.Fixed = true;
            band.Columns[QcTableDefinitions.SampleTypeColumn].LockedWidth = true;
            band.Columns[QcTableDefinitions.SampleTypeColumn].CellAppearance.TextHAlign = HAlign.Right;
            band.Columns[QcTableDefinitions.SampleTypeColumn].Hidden = !ReporterPersistenceType.DisplayReprocessedColumn;
            band.Columns[QcTableDefinitions.AcquisitionTimeColumn].Header.Fixed = true;
            band.Columns[QcTableDefinitions.AcquisitionTimeColumn].CellAppearance.TextHAlign = HAlign.Left;
            band.Columns[QcTableDefinitions.AcquisitionTimeColumn].Hidden = !ReporterPersistenceType.DisplayAcquisitionDateTime;
            band.Columns[QcTableDefinitions.SignedByColumn].Header.Fixed = true;
            band.Columns[QcTableDefinitions.SignedByColumn].CellAppearance.TextHAlign = HAlign.Left;
            band.Columns[QcTableDefinitions.SignedByColumn].Hidden = !ReporterPersistenceType.DisplaySignedBy || !ESSettings.IsChallengingEnabled;
            band.Columns[QcTableDefinitions.QCReviewedByColumn].Hidden = !ReporterPersistenceType.DisplayReviewedBy || !ESSettings.IsChallengingEnabled;
            band.Columns[QcTableDefinitions.QCReviewedByColumn].CellAppearance.TextHAlign = HAlign.Left;
            band.Columns[QcTableDefinitions.QCReviewedByColumn].Header.Fixed = true;
            band.Columns[QcTableDefinitions.ApprovalStatusColumn].Hidden = !ReporterPersistenceType.DisplayApprovedBy || !ESSettings.IsChallengingEnabled;
            band.Columns[QcTableDefinitions.ApprovalStatusColumn].CellAppearance.TextHAlign = HAlign.Left;
            band.Columns[QcTableDefinitions.ApprovalStatusColumn].Header.Fixed = true;
            SetupRowIndexNumberColumn(band.Columns[QcTableDefinitions.RowIndexNumberColumn]);
            // The row number is kept as a cell but drawn transparently, so child rows do not
            // repeat the parent's number.
            band.Columns[QcTableDefinitions.RowIndexNumberColumn].CellAppearance.ForeColor = Color.Transparent;

            foreach (var column in band.Columns)
            {
                SetColumnWidth(column);
                column.Editor = customEditorWithText;
            }
        }

        /// <summary>
        /// Unlike the other bands, every column gets its own editor instance, formatted with the
        /// RSD decimal places setting.
        /// </summary>
        private void SetupRsdBand(UltraGridBand band)
        {
            band.Indentation = 0;

            SetupRsdBandCommon(band);

            band.Columns[SampleTableDefinitions.RsdQcStatusColumn].Hidden = true;

            foreach (var column in band.Columns)
            {
                SetColumnWidth(column);
                column.Editor = new CustomEditorWithText(
                    new Infragistics.Win.UltraWinEditors.DefaultEditorOwner(
                        new Infragistics.Win.UltraWinEditors.DefaultEditorOwnerSettings()), 
                        new UltraGridFormatterRsdQc(ReporterController), 
                        new RsdGridFormatter(ReporterControl.MaxCharacters, ReporterPersistenceType.RsdDecimalPlaces));
            }
        }

        /// <summary>
        /// Hidden columns are skipped and keep the 1-pixel layout default. For example, if the user
        /// previously widened the third visible column, any band's third visible column takes that
        /// stored width; otherwise it gets the shared default width.
        /// </summary>
        private void SetColumnWidth(UltraGridColumn column)
        {
            if (!column.Hidden)
            {
                var visibleColumnIndex = GrabVisibleIndex(column);
                column.Width = QcColumnWidths.ContainsVisibleIndex(visibleColumnIndex) ? 
                    QcColumnWidths.GetWidth(visibleColumnIndex) : ColumnWidths.DefaultColumnWidth;
            }
        }

        /// <summary>
        /// The root row is forced open and shrunk to 1 pixel so its categories show without a
        /// visible parent row. It returns early, so the root stays editable and uncoloured.
        /// </summary>
        protected override void UltraGridInitializeRow(object sender, InitializeRowEventArgs e)
        {
            if (ReporterBandHelper.IsRootBand(e.Row.Band.Key))
            {
                e.Row.Expanded = true;
                e.Row.Height = 1;
                return;
            }

            e.Row.Activation = Activation.NoEdit;
            // Restores the remembered expanded state, which each rebind would otherwise reset.
            UpdateRowExpansion(e.Row);

            switch (ReporterBandHelper.GetBandType(e.Row.Band.Key))
            {
                // Statistic child rows hide their sample type and status text and take their
                // colour from the parent row.
                case BandType.QcPercentRecoveryData:
                case BandType.QcSdData:
                case BandType.QcStdPercentRecoveryData:
                case BandType.QcCalibration:
                case BandType.QcPercentDifferenceData:
                    HideCellText(e, QcTableDefinitions.SampleTypeColumn);
                    HideCellText(e, QcTableDefinitions.QcStatusColumn);
                    AlignTextAndToggleChildRowColor(e.Row);
                    break;
                case BandType.QcRsdData:
                    HideCellText(e, SampleTableDefinitions.RsdQcStatusColumn);
                    HideCellText(e, SampleTableDefinitions.RsdSampleTypeColumn);
                    AlignTextAndToggleChildRowColor(e.Row);
                    break;
                // Data rows cache their table row index in Tag and colour from it; their child
                // rows read that Tag later.
                case BandType.QcStdData:
                case BandType.QcBlankStdCalibration:
                case BandType.QcSpike:
                case BandType.QcDilution:
                case BandType.QcDuplicate:
                    HideCellText(e, QcTableDefinitions.SampleTypeColumn);
                    ToggleParentRowColor(e.Row, QcTableDefinitions.TableRowIndexColumn);
                    break;
                default:
                    // Category and any other unlisted rows get a flat ButtonFace background.
                    e.Row.Appearance.BackColor = SystemColors.ButtonFace;
                    break;
            }
        }

        /// <summary>
        /// Makes only the drawn text transparent; the cell value stays in place and can still be
        /// read.
        /// </summary>
        private static void HideCellText(InitializeRowEventArgs e, int columnIndex)
        {
            e.Row.Cells[columnIndex].Appearance.ForegroundAlpha = Alpha.Transparent;
        }

        /// <summary>
        /// For example, a band never expanded or collapsed shows its rows expanded, while one last
        /// collapsed shows them collapsed.
        /// </summary>
        private void UpdateRowExpansion(UltraGridRow row)
        {
            row.Expanded = !CategoryExpansionMap.ContainsKey(row.Band.Key) || CategoryExpansionMap[row.Band.Key];
        }

        /// <summary>
        /// IsEvenRow decides the colour: true gives ButtonFace and false gives white.
        /// </summary>
        private static void ToggleRowColor(UltraGridRow row, int rowCount)
        {
            row.Appearance.BackColor = IsEvenRow(rowCount) ? SystemColors.ButtonFace : Color.White;
        }

        /// <summary>
        /// The first initialisation caches the cell's value in Tag, which requires the cell to hold
        /// an int. Later initialisations reuse the cached value instead of reading the cell again.
        /// </summary>
        private static void ToggleParentRowColor(UltraGridRow row, int column)
        {
            if (row.Tag == null)
            {
                row.Tag = (int)row.Cells[column].Value;
            }
            ToggleRowColor(row, (int)row.Tag);
        }

        /// <summary>
        /// Requires the parent row's Tag to have been set by ToggleParentRowColor, so a child row
        /// always shares its parent's colour. The row number stays invisible even when selected.
        /// </summary>
        private static void AlignTextAndToggleChildRowColor(UltraGridRow row)
        {
            row.Cells[SampleTableDefinitions.RsdRowIndexNumberColumn].SelectedAppearance.ForeColor = Color.Transparent;
            ToggleRowColor(row, (int)row.ParentRow.Tag);
        }

        /// <summary>
        /// Scrolls back to the first column and forgets stored widths and expansion states, so the
        /// next layout uses defaults and fully expanded bands.
        /// </summary>
        public override void ResetGrid()
        {
            UltraGrid.ActiveColScrollRegion.Position = 0;
            ClearColumnWidths();
            CategoryExpansionMap.Clear();
        }

        /// <summary>
        /// The vertical scroll position is captured before the rebind and restored after it,
        /// because rebinding rebuilds all rows.
        /// </summary>
        public void ForceUpdate()
        {
            RowToScrollTo = UltraGrid.DisplayLayout.RowScrollRegions[0].ScrollPosition;
            ToggleDataSource();
            UltraGrid.DisplayLayout.RowScrollRegions[0].ScrollPosition = RowToScrollTo;
        }

        /// <summary>
        /// Setting the source to null and then back to the same object makes the grid rebuild its
        /// bands and rows. That runs the layout and row initialisation handlers again with current
        /// settings.
        /// </summary>
        private void ToggleDataSource()
        {
            var wasDataSource = UltraGrid.DataSource;
            UltraGrid.DataSource = null;
            UltraGrid.DataSource = wasDataSource;
        }

        /// <summary>
        /// Records a user's width change as the width for that visible index. Hidden columns, root
        /// band columns and columns blocked by DisallowReprocessColumnResize are ignored.
        /// </summary>
        protected override void UltraGridAfterColPosChanged(object sender, AfterColPosChangedEventArgs e)
        {
            if (e.ColumnHeaders[0].Column.Hidden || ReporterBandHelper.IsRootBand(e.ColumnHeaders[0].Band.Key))
            {
                return;
            }

            if (DisallowReprocessColumnResize(e.ColumnHeaders[0]))
            {
                return;
            }

            // Category columns are snapped back to their fixed width, and that fixed width is then
            // recorded like any other.
            if (ReporterBandHelper.IsCategoryBand(e.ColumnHeaders[0].Band.Key))
            {
                e.ColumnHeaders[0].Column.Width = ReporterBandHelper.IsQcStandardParentCategoryBand(e.ColumnHeaders[0].Band.Key) ?
                    CategoryQcStdParentColumnWidth : CategoryColumnWidth;
            }

            var visibleIndex = GrabVisibleIndex(e.ColumnHeaders[0].Column);
            
            // An unknown index is added through AddWidth; a known index has its width replaced.
            if (!QcColumnWidths.ContainsVisibleIndex(visibleIndex))
            {
                QcColumnWidths.AddWidth(e.ColumnHeaders[0].Column.Width);
            }
            else
            {
                QcColumnWidths.SetWidth(visibleIndex, e.ColumnHeaders[0].Column.Width);
            }
        }

        /// <summary>
        /// Counts the visible columns before this one in collection order, not display order. For
        /// example, with columns 0 hidden, 1 visible, 2 hidden and 3 visible, column 3 gets index
        /// 1.
        /// </summary>
        private static int GrabVisibleIndex(UltraGridColumn ultraGridColumn)
        {   
            // Musn't include hidden columns in index
            return ultraGridColumn.Band.Columns.Cast<UltraGridColumn>().Where(column => !column.Hidden).TakeWhile(column => 
                column.Index != ultraGridColumn.Index).Count();
        }

        public override void ClearColumnWidths()
        {
            QcColumnWidths.ClearColumnWidths();
        }

        /// <summary>
        /// Pairs with ReporterControllerAfterInjection, which scrolls back to this saved position
        /// once the data is bound again.
        /// </summary>
        protected override void ReporterControllerBeforeInjection()
        {
            RowToScrollTo = UltraGrid.DisplayLayout.RowScrollRegions[0].ScrollPosition;
        }

        /// <summary>
        /// Binds the data source only if it was taken offline while tables were added or removed,
        /// then restores the saved scroll position.
        /// </summary>
        protected override void ReporterControllerAfterInjection(BoolEventArgs rowRemoved)
        {
            PutDataSourceOnline();
            UltraGrid.DisplayLayout.RowScrollRegions[0].ScrollPosition = RowToScrollTo;
        }

        /// <summary>
        /// Looks up the row's QC table, finds and reveals the row, and selects its sample ID cell.
        /// It then scrolls the row's last child into view so its statistics rows are visible too.
        /// It does nothing if the row cannot be found.
        /// </summary>
        public void GoToRowIndex(int rowIndex)
        {
            var tableName = ReporterController.GrabQcTableName(rowIndex);

            // The trailing digit is removed from the table name so it can be matched as a prefix
            // of band keys.
            var ultraGridRow = FindUltraGridRow(RemoveTrailingNumber(tableName), rowIndex);
            if (ultraGridRow == null) return;

            UltraGrid.DisplayLayout.RowScrollRegions[0].ScrollRowIntoView(ultraGridRow);
            ultraGridRow.Cells[QcTableDefinitions.SampleIdColumn].Selected = true;

            if (ultraGridRow.ChildBands == null || ultraGridRow.ChildBands.LastRow == null) return;
            UltraGrid.DisplayLayout.RowScrollRegions[0].ScrollRowIntoView(ultraGridRow.ChildBands.LastRow);
        }

        /// <summary>
        /// Searches only the root row's category bands. The QC standards category has an extra
        /// caption level between category and data, so it is searched one level deeper. Returns
        /// null when the grid has no rows or no match is found.
        /// </summary>
        private UltraGridRow FindUltraGridRow(string tableName, int rowIndex)
        {
            var row = (UltraGridRow)null;

            if (UltraGrid.Rows.Count == 0) return null;

            foreach (UltraGridChildBand categoryChildBand in UltraGrid.Rows[0].ChildBands)
            {
                if (ReporterBandHelper.IsQcStandardsCategoryBand(categoryChildBand.Key))
                {
                    if (categoryChildBand.Rows.Count == 0) continue;
                    foreach (UltraGridChildBand qcStdCaptionBand in categoryChildBand.Rows[0].ChildBands)
                    {
                        if (!FindRowFromCategory(qcStdCaptionBand, ref row, tableName, rowIndex)) continue;

                        // Expands both ancestor rows so the found row is visible when scrolled to.
                        categoryChildBand.Rows[0].Expanded = true;
                        qcStdCaptionBand.Rows[0].Expanded = true;
                        return row;
                    }    
                }
                else
                {
                    if (!FindRowFromCategory(categoryChildBand, ref row, tableName, rowIndex)) continue;

                    categoryChildBand.Rows[0].Expanded = true;
                    return row;
                }
            }

            return row;
        }

        /// <summary>
        /// Searches only the first row of the category band, and only the sub-bands whose key
        /// starts with the table name. A row matches when its row index number cell equals
        /// rowIndex. The row is returned through ref, with true meaning a match was found.
        /// </summary>
        private static bool FindRowFromCategory(UltraGridChildBand categoryChildBand, ref UltraGridRow ultraGridRow, string tableName, int rowIndex)
        {
            if (categoryChildBand.Rows.Count == 0) return false;

            foreach (UltraGridChildBand subCategoryChildBand in categoryChildBand.Rows[0].ChildBands)
            {
                if (!subCategoryChildBand.Key.StartsWith(tableName)) continue;

                foreach (var row in subCategoryChildBand.Rows)
                {
                    if (rowIndex != (int) row.Cells[QcTableDefinitions.RowIndexNumberColumn].Value) continue;
                    ultraGridRow = row;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Removes only a single final digit. For example, "Spike2" becomes "Spike" but "Spike12"
        /// becomes "Spike1".
        /// </summary>
        private static string RemoveTrailingNumber(string tableName)
        {
            return Regex.Replace(tableName, @"\d$", "");
        }

        /// <summary>
        /// Binding happens only when no source is set, so repeated calls do not trigger a rebuild.
        /// </summary>
        public override void PutDataSourceOnline()
        {
            if (UltraGrid.DataSource == null)
            {
                UltraGrid.DataSource = ReporterController.QcDataSource;    
            }
        }
    }
}
