/*
 * Confirmation dialog: Start closes it with DialogResult.OK, while Cancel or Escape return Cancel.
 */
using System;
using System.Windows.Forms;

namespace DRALAREN.FWDownload
{
	public partial class DownloadReadyDialog : Form
	{
		public DownloadReadyDialog()
		{
			InitializeComponent();
		}

		void StartBtnClick( object sender, EventArgs e )
		{
			DialogResult = DialogResult.OK;
		}
	}
}
