/*
 * Shows a topmost Windows Forms dialog with no control box and a marquee progress bar. It refuses
 * to close until the caller sets CloseProgressBar to true, and IncrementProgressBar steps the
 * bar's value.
 */
using System.Windows.Forms;

namespace Reporter
{
    public class ProgressBarMessageBox : Form
    {
        public bool CloseProgressBar { private get; set; }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ProgressBar progressBar1;

        public ProgressBarMessageBox()
        {
            InitializeComponent();
            progressBar1.Style = ProgressBarStyle.Marquee;
            StartPosition = FormStartPosition.CenterScreen;
        }

        private void ProgressBarMessageBoxFormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close request, including one from code, is cancelled while CloseProgressBar is
            // false, so set it to true before calling Close.
            if (!CloseProgressBar)
            {
                e.Cancel = true;
            }
        }

        public void IncrementProgressBar()
        {
            // Steps by 2 and wraps: from 98 the value goes to 100, and the next call resets it to
            // 0.
            if (progressBar1.Value == 100)
            {
                progressBar1.Value = 0;
            }
            else
            {
                progressBar1.Value = progressBar1.Value + 2;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressBarMessageBox));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.MarqueeAnimationSpeed = 30;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.UseWaitCursor = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressBarMessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.UseWaitCursor = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressBarMessageBoxFormClosing);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
