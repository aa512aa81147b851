using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Text.RegularExpressions;

namespace DRALAREN.PelsaRa.Behaviors
{
    /// <summary>
    /// Base for input filters. Subclasses hook OnPreviewTextInput and OnPaste, and text that fails
    /// IsValid is blocked.
    /// </summary>
    public abstract class TextFilter<T> : Behavior<T> where T : DependencyObject
    {
        #region DependencyProperties
        public static readonly DependencyProperty RegularExpressionProperty = DependencyProperty.Register(
            "RegularExpression",
            typeof (string),
            typeof (TextFilter<T>),
            new FrameworkPropertyMetadata(".*"));

        /// <summary>
        /// Each typed composition (usually one character) and each whole pasted string is tested on
        /// its own, not the resulting box text. IsMatch matches anywhere in the string unless the
        /// pattern uses ^ and $.
        /// </summary>
        public string RegularExpression
        {
            get { return (string) GetValue(RegularExpressionProperty); }
            set { SetValue(RegularExpressionProperty, value); }
        }

        #endregion
        #region Methods


        /// <summary>
        /// Performs a regular expression validation against the text entered in the textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // lets validate
            e.Handled = !IsValid(e.Text);
        }

        /// <summary>
        /// Determines if the new text is valid
        /// </summary>
        /// <param name="newText"></param>
        /// <returns></returns>
        protected virtual bool IsValid(string newText)
        {
            // test what we have
            return Regex.IsMatch(newText, RegularExpression);
        }

        /// <summary>
        /// Peforms the paste validation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            // Pastes without a text format, such as images or files, are always cancelled.
            if (e.DataObject.GetDataPresent(DataFormats.Text))
            {
                var text = Convert.ToString(e.DataObject.GetData(DataFormats.Text));

                if (!IsValid(text))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                e.CancelCommand();
            }
        }
        #endregion
    }
}
