/*
 * Formats numeric grid cells as they are drawn. Each time the grid asks for a cell's display
 * element, a double value gets a new text editor whose format string comes from a GridFormatter.
 * The UltraGridFormatter then applies row hiding and QC styling before the base editor builds the
 * element. The constructor decides between two modes: either one fixed formatter, or a formatter
 * chosen per row from its QC type column, using decimal places from the persistence settings.
 */
using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;

namespace Reporter
{
    public class CustomEditorWithText : EditorWithText
    {
        private readonly UltraGridFormatter _ultraGridFormatter;
        /// <summary>
        /// Not readonly because SelectGridFormatter replaces it; each choice stays in place until
        /// the next numeric cell is drawn.
        /// </summary>
        private GridFormatter _gridFormatter;
        private readonly ReporterPersistenceType _reporterPersistenceType;
        private readonly string _intensitiesUnits;

        /// <summary>
        /// With this constructor _reporterPersistenceType stays null, so the given formatter is
        /// used for every cell and is never replaced.
        /// </summary>
        public CustomEditorWithText(DefaultEditorOwner defaultEditorOwner, UltraGridFormatter ultraGridFormatter, GridFormatter gridFormatter)
            : base(defaultEditorOwner)
        {
            _ultraGridFormatter = ultraGridFormatter;
            _gridFormatter = gridFormatter;
        }

        /// <summary>
        /// This overload starts without a grid formatter; one is chosen per row from its QC type in
        /// SelectGridFormatter.
        /// </summary>
        public CustomEditorWithText(DefaultEditorOwner defaultEditorOwner, UltraGridFormatter ultraGridFormatter, ReporterPersistenceType reporterPersistenceType, string intensitiesUnits)
            : base(defaultEditorOwner)
        {
            _ultraGridFormatter = ultraGridFormatter;
            _reporterPersistenceType = reporterPersistenceType;
            _intensitiesUnits = intensitiesUnits;
        }

        public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
        {
            var cell = ownerContext as CellUIElement;
            // Only grid cells get formatted; any other owner context goes straight to the base
            // element.
            if (cell != null)
            {
                if (cell.Cell.Value is double)
                {
                    var cellValue = (double)cell.Cell.Value;
                    // NaN cells get no numeric format; their text is drawn using the appearance's
                    // alpha level instead.
                    if (Double.IsNaN(cellValue))
                    {

                        cell.Cell.Appearance.ForegroundAlpha = Alpha.UseAlphaLevel;
                    }
                    else
                    {
                        // The formatter is chosen again for each cell from its row's QC type.
                        if (null != _reporterPersistenceType)
                        {
                            SelectGridFormatter(cell.Cell.Row.Cells[_ultraGridFormatter.QcTypeColumn].Value);
                        }
                        // Null here means the second constructor was given no persistence
                        // settings, so the cell keeps its current editor.
                        if (null != _gridFormatter)
                        {
                            var headerText = cell.Column.Header.Caption;

                            // A new editor is built per cell because GetFormat takes both the
                            // cell's value and its column caption.
                            cell.Cell.Editor = new EditorWithText(new DefaultEditorOwner(new DefaultEditorOwnerSettings { Format = _gridFormatter.GetFormat(cellValue, headerText) }));
                            // These two values are centred and drawn upright, unlike the other
                            // numbers in the row.
                            if (Double.MaxValue == cellValue || AnalyteData.PulseShutDownValue == cellValue)
                            {
                                cell.Cell.Appearance.TextHAlign = HAlign.Center;
                                cell.Cell.Appearance.FontData.Italic  = DefaultableBoolean.False;
                            }
                        }
                    }
                }
                // Row hiding and QC formatting run for every cell whatever its value type, and
                // they run before the base call so the element is built with the updated
                // appearance.
                _ultraGridFormatter.HideText(cell.Row);
                _ultraGridFormatter.FormatQcData(cell.Row, cell.Cell);
            }

            return base.GetEmbeddableElement(parentElement, owner, ownerContext, includeEditElements,
                reserveSpaceForEditElements, drawOuterBorders, isToolTip, previousElement);
        }

        /// <summary>
        /// Chooses a formatter from the row's QC type text, matched case-insensitively: Blank uses
        /// SD decimals, Standard uses RSD decimals, anything else uses concentration decimals. Text
        /// that does not parse also uses concentration decimals.
        /// </summary>
        private void SelectGridFormatter(object qcTypeValue)
        {
            var decimals = _reporterPersistenceType.ConcentrationDecimalPlaces;
            QcType qcType;
            if ((qcTypeValue is string) && (Enum.TryParse(qcTypeValue.ToString(), true, out qcType)))
            {
                switch (qcType)
                {
                    case QcType.Blank:
                        decimals = _reporterPersistenceType.SdDecimalPlaces;
                        _gridFormatter = new BlankSdGridFormatter(ReporterControl.MaxCharacters, decimals, _intensitiesUnits);
                        break;
                    case QcType.Standard:
                        decimals = _reporterPersistenceType.RsdDecimalPlaces;
                        _gridFormatter = new RsdGridFormatter(ReporterControl.MaxCharacters, decimals);
                        break;
                    default:
                        decimals = _reporterPersistenceType.ConcentrationDecimalPlaces;
                        _gridFormatter = new GridFormatter(ReporterControl.MaxCharacters, decimals);
                        break;
                }
            }
            else
            {
                // A non-string QC type, such as DBNull, also ends up here with concentration
                // decimals.
                _gridFormatter = new GridFormatter(ReporterControl.MaxCharacters, decimals);
            }
        }

    }
}
