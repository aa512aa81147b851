/*
 * Builds the grid's analyte columns from the analysis results of the performance checks in view,
 * turns column selections into chart items in the section's statistics view model, and edits a
 * check's note through a dialog request. A static table of default intensity formulas per
 * performance check mode decides which expression results get a column: UpdateColumns keeps an
 * expression result only when its name equals the key of one of its mode's formulas.
 * ColumnSelected looks columns up in Columns, so UpdateColumns must already have built a column
 * for each selected name. OnEditNote writes a changed note back to the check's view model and
 * persists the check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using DRALAREN.PelsaRa.LogBook.Controls;
using DRALAREN.PelsaRa.LogBook.Interactivity;
using System.Xml.Schema;
using System.Windows.Input;
using DRALAREN.PelsaRa.LogBook.Models;
using DRALAREN.PelsaRa.LogBook.Models.Selection;
using DRALAREN.PelsaRa.LogBook.Models.Operators;
using DRALAREN.PelsaRa.LogBook.Properties;
using DRALAREN.PelsaRa.LogBook.Utility;

namespace DRALAREN.PelsaRa.LogBook.ViewModels
{
    public sealed class AnalytesViewModel : ViewModels.DynamicColumnsViewModel
    {
        #region Fields
        /// <summary>
        /// Filled once by the static constructor and only read afterwards; a mode that has no entry
        /// here hides every expression result of checks in that mode.
        /// </summary>
        static Dictionary<PerformanceCheckMode, List<IntensityFormula>> defaultIntensityFormulas = new Dictionary<PerformanceCheckMode, List<IntensityFormula>>();
        #endregion //Fields

        #region Constructors

        /// <summary>
        /// Std gets two formulas and Ked gets three, all using Percentage, which GetFormulaKey
        /// renders with the same '/' sign as Divide.
        /// </summary>
        static AnalytesViewModel()
        {
            List<IntensityFormula> stdIntensityFormulas = new List<IntensityFormula>() { 
                // Ce++/Ce
                new IntensityFormula() {
                LeftAnalyteName = "Ce++",
                LeftAnalyteMass = 69.9527,
                RightAanlyteName = "Ce",
                RightAnalyteMass = 139.905,
                Operator = OperatorType.Percentage
            },
                // CeO/Ce
               new IntensityFormula() {
                LeftAnalyteName = "CeO",
                LeftAnalyteMass = 155.9,
                RightAanlyteName = "Ce",
                RightAnalyteMass = 139.905,
                Operator = OperatorType.Percentage
            }
            };
            defaultIntensityFormulas.Add(PerformanceCheckMode.Std, stdIntensityFormulas);

            List<IntensityFormula> kedIntensityFormulas = new List<IntensityFormula>() { 
                // ClO-hi/Co-hi
                new IntensityFormula() {
                LeftAnalyteName = "ClO-hi",
                LeftAnalyteMass = 50.9638,
                RightAanlyteName = "Co-hi",
                RightAnalyteMass = 58.9332,
                Operator = OperatorType.Percentage
            },
                // CeO-hi/Ce-hi
               new IntensityFormula() {
                LeftAnalyteName = "CeO-hi",
                LeftAnalyteMass = 155.9,
                RightAanlyteName = "Ce-hi",
                RightAnalyteMass = 139.905,
                Operator = OperatorType.Percentage
            },
                 // ClO-lo/Co-lo
                new IntensityFormula() {
                LeftAnalyteName = "ClO-lo",
                LeftAnalyteMass = 50.97,
                RightAanlyteName = "Co-lo",
                RightAnalyteMass = 58.94,
                Operator = OperatorType.Percentage
            }
            };

            defaultIntensityFormulas.Add(PerformanceCheckMode.Ked, kedIntensityFormulas);
        }

        /// <summary>
        /// Wires the note command to OnEditNote and creates the request that the view listens to in
        /// order to show the note dialog.
        /// </summary>
        public AnalytesViewModel(LogBookSectionViewModel sectionViewModel)
            : base(sectionViewModel)
        {
            EditNoteCommand = new DelegateCommand<object[]>(OnEditNote);
            UpdateNoteRequest = new InteractionRequest<UpdateNoteNotification>();
        }

        #endregion //Constructors

        #region Commands

        /// <summary>
        /// A command to show the update note dialog.  The command's argument holds the
        /// performance check view model and the index of its row.
        /// </summary>
        public ICommand EditNoteCommand
        {
            get;
            private set;
        }

        #endregion //Commands

        #region Properties

        /// <summary>
        /// Raised by OnEditNote; the callback passed with it reads IsCancelled and Note from the
        /// notification that comes back.
        /// </summary>
        public InteractionRequest<UpdateNoteNotification> UpdateNoteRequest
        {
            get;
            private set;
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Columns are matched to results by Name; a result with no column gets a new one whose
        /// ValuePath indexes each row's AnalysisResults by that name.
        /// </summary>
        protected override void UpdateColumns()
        {
            // Flattens the results of every check in the view, filters expression results through
            // the formula table, and keeps one result per Name with the first one met winning, so
            // a column's header comes from the first check in view that has that result.
            var newResults = PerformanceChecksView.Cast<PerformanceCheckViewModel>()
                .Select(x => x.PerformanceCheck)
                .SelectMany(x => x.AnalysisResults.Where(r =>
                {
                    bool accept = true;
                    // Ignore intensity formula results on view if value not found in default formulas
                    if (r is ExpressionAnalysisResult)
                    {
                        // Results that are not ExpressionAnalysisResult skip this test and are
                        // always kept.
                        accept = defaultIntensityFormulas.ContainsKey(x.PerformanceCheckMode);

                        if (accept)
                        {
                            // Example: a Std check's expression result named
                            // "Ce++69.9527/Ce139.905" matches the first Std formula; the masses
                            // are formatted with the current culture, so the name must use the
                            // same decimal separator to match.
                            accept = defaultIntensityFormulas[x.PerformanceCheckMode].Any(f => f.GetFormulaKey() == r.Name);
                        }
                    }
                    return accept;
                }))
                .Distinct(new LogBook.Utility.FuncEqualityComparer<AnalysisResult>((x, y) => x.Name == y.Name))
                .ToList();

            //Don't try to be efficient here. It's hard to be efficient and it's
            //likely very minimal number of results.
            CommonControls.CollectionSynchronizer<AnalysisResult, GridColumnDefinition>.Sync(newResults, Columns,
                    (result, column) => result.Name == column.Name,
                    result => new GridColumnDefinition()
                    {
                        Name = result.Name,
                        Header = result.DisplayName,
                        ValuePath = String.Format("AnalysisResults[{0}]", result.Name)
                    },
                    null);
        }

        protected override void ColumnSelected(ColumnSelectedEventArgs e)
        {
            // CanAdd is asked once for the whole batch, so either every found selected name
            // becomes a chart item or none does; the deselections below run in both cases.
            if (SectionViewModel.StatisticsViewModel.CanAdd(e.SelectedColumnNames.Count))
            {
                foreach (var name in e.SelectedColumnNames)
                {
                    // Takes the first check in view that has a result with this name, and that
                    // result supplies Unit and DisplayName for the item; a name found in no check
                    // is skipped.
                    PerformanceCheckViewModel viewModel = PerformanceChecksView.Cast<PerformanceCheckViewModel>()
                        .FirstOrDefault(x => x.AnalysisResults.ContainsName(name));

                    if (null != viewModel)
                    {
                        //We are assuming here that within a given performance check instance, no two analysis results point to 
                        //the same grid column.  It doesn't make sense any other way.
                        AnalysisResult resultInstance = viewModel.AnalysisResults[name];

                        // The item reads each check's value through AnalysisResultValueChooser by
                        // name; Column uses Single, which throws unless exactly one column has the
                        // name.
                        var item = new SelectionItem(
                            SectionViewModel.StatisticsViewModel,
                            new AnalysisResultValueChooser(name))
                            {
                                Unit = String.Format(Resources.ChartAnalyteYAxisTitleFormat, resultInstance.Unit),
                                Title = String.Format("{0} ({1})", resultInstance.DisplayName, resultInstance.Unit),
                                Column = Columns.Single(x => x.Name == name)
                            };

                        SectionViewModel.StatisticsViewModel.AddItem(item);
                    }
                }
            }

            // First throws if no column has the name, and Single throws unless exactly one
            // selected item points at that column, so a column can only be deselected after its
            // item was added.
            foreach (var name in e.UnselectedColumnNames)
            {
                GridColumnDefinition column = Columns.First(x => x.Name == name);

                SelectionItem deselectedItem = SectionViewModel.StatisticsViewModel.SelectedItems.Single(x => x.Column == column);

                SectionViewModel.StatisticsViewModel.RemoveItem(deselectedItem);
            }
        }

        public void OnEditNote(object[] parameters)
        {
            // parameters[0] is the check's view model and parameters[1] its row number; the mode
            // view passes the grid record index plus one, so the title shows a one-based row.
            PerformanceCheckViewModel viewModel = parameters[0] as PerformanceCheckViewModel;
            int index = Convert.ToInt32(parameters[1]);
            string title = String.Format("{0}{1}", Resources.EditNoteTitle, index.ToString());
            UpdateNoteRequest.Raise(new UpdateNoteNotification()
            {
                Title = title,
                Note = viewModel.Note
            },
                (result) =>
                {
                    // Nothing happens on cancel or when the note is unchanged, so the check is
                    // persisted only when its note really differs.
                    if (!result.IsCancelled)
                    {
                        if (viewModel.Note != result.Note)
                        {
                            viewModel.Note = result.Note;
                            PerformanceCheckManager.Instance.UpdatePerformanceCheck(viewModel.PerformanceCheck);
                        }
                    }
                }
            );
        }

        #endregion //Methods

        #region IntensityFormula
        /// <summary>
        /// Describes a ratio of a left and a right analyte; only its key is used, to match the Name
        /// of expression results.
        /// </summary>
        private struct IntensityFormula
        {
            public string LeftAnalyteName;
            public double LeftAnalyteMass;
            public string RightAanlyteName;
            public double RightAnalyteMass;
            public OperatorType Operator;
            /// <summary>
            /// Joins left name, left mass, operator sign, right name and right mass with no
            /// separators; an operator outside the switch leaves the sign null, which String.Format
            /// writes as nothing.
            /// </summary>
            public string GetFormulaKey()
            {
                string opString = null;
                switch (Operator)
                {
                    case OperatorType.Add:
                        opString = "+";
                        break;
                    case OperatorType.Divide:
                        opString = "/";
                        break;
                    case OperatorType.Multiply:
                        opString = "*";
                        break;
                    case OperatorType.Percentage:
                        opString = "/";
                        break;
                    case OperatorType.Subtract:
                        opString = "-";
                        break;
                }

                return String.Format("{0}{1}{2}{3}{4}", LeftAnalyteName, LeftAnalyteMass, opString, RightAanlyteName, RightAnalyteMass);
            }
        }
        #endregion
    }
}
