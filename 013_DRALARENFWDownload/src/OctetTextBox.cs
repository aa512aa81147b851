/*
 * A TextBox that accepts only digits, backspace and the copy, cut and paste control keys. A paste
 * is allowed only when the clipboard text parses as an integer. When focus leaves, a parsed value
 * outside Min..Max is replaced by the nearer bound.
 */
using System;
using System.Linq;

namespace DRALAREN.FWDownload
    {
    public class OctetTextBox : System.Windows.Forms.TextBox
        {
        private int _min;
        /// <summary>
        /// With the default Min of 0, an unconfigured box clamps to 0..255.
        /// </summary>
        private int _max = 255;
        /// <summary>
        /// KeyPress character codes for Ctrl+V, Ctrl+C and Ctrl+X.
        /// </summary>
        private static int PasteId => 22;
        private static int CopyId => 3;
        private static int CutId => 24;

        public int Min
            {
            get { return _min; }
            set { _min = value; }
            }

        public int Max
            {
            get { return _max; }
            set { _max = value; }
            }


        protected override void OnLeave(EventArgs e)
            {
            base.OnLeave(e);
            CheckNumber();
            }

        private void CheckNumber()
            {
            int number;
            // Non-numeric or empty text is left as is; with Max 254, "300" becomes "254".
            if (!int.TryParse(Text, out number)) { return; }
            if (number > _max) { Text = _max.ToString(); }
            else if (number < _min) { Text = _min.ToString(); }
            }

        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
            {
            base.OnKeyPress(e);
            // Handled starts as true, so any key IsValid rejects is discarded.
            e.Handled = true;
            if (IsValid(e.KeyChar))
                {
                e.Handled = false;

                }

            }

    //    Instrument IP Configuration: 
    // Allow numbers from 0 – 9, Backspace and the copy, cut and paste shortcut keys
    protected bool IsValid(Char keyChar)
            {
            if (IsBackspace(keyChar))
                { return true; }

            if (IsControlCommand(keyChar))
                {
                // A whole-clipboard check, so pasted "-5" passes here and is only clamped to Min
                // on leave.
                return (IsPaste(keyChar)) ? IsValidPaste() : true;
                }
            else
                {
                // Tests one character, so only digits pass; a lone sign fails to parse, and keys
                // such as Enter are rejected.
                return IsNumber(keyChar.ToString());
                }

            }

        private static bool IsControlCommand(char keyChar)
            {
            return (IsPaste(keyChar) || keyChar == CopyId || keyChar == CutId);
            }

        private static bool IsValidPaste()
            {
            return IsNumber(System.Windows.Forms.Clipboard.GetText());
            }

        private static bool IsNumber(string keyChar)
            {
            int result;
            return Int32.TryParse(keyChar, out result);
            }

        private static bool IsPaste(Char keyChar)
            {
            return (keyChar == PasteId);
            }

        private static bool IsBackspace(Char keyChar)
            {
            return keyChar == '\b';
            }
        }
    }
