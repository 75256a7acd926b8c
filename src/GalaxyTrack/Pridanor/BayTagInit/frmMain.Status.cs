using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalaxyTrack.Pridanor.BayTagInit
{
	public partial class frmMain : Form
	{
		/// <summary>
		/// Shows the MXE state on connectionLabel: green with black text only when a reader exists
		/// and the form is visible, otherwise red with white text.
		/// </summary>
		private void UpdateMxeStatus()
		{
			bool enabled = false;
			string statusMessage = "MXE not available";
			if (rfidReader != null)
			{
				enabled = Visible;
				statusMessage = rfidReader.GetStatusMessage();
			}
			connectionLabel.Text = "MXE Status: " + statusMessage;
			connectionLabel.ForeColor = enabled ? Color.Black : Color.White;
			connectionLabel.BackColor = enabled ? Color.Lime : Color.Red;
		}

		private void UpdateCoreStatus()
		{
			bool flag = false;
			if (coreClient != null)
			{
				flag = coreClient.IsConnected;
				if (!flag)
				{
					// Only reader states 0 and 1 overwrite statusLabel with the progress message;
					// other states leave its previous text in place.
					if (coreClient.ReaderState == 0 || coreClient.ReaderState == 1)
					{
						statusLabel.Text = "RFID Status: Connecting - " + coreClient.StatusMessage;
					}
				}
			}
			// instructionLabel carries the RFID status, while statusLabel above carries the
			// connecting detail.
			string text = "RFID Status: " + (flag ? "Connected" : "Unable to Detect");
			instructionLabel.Text = text;
			instructionLabel.ForeColor = flag ? Color.Black : Color.White;
			instructionLabel.BackColor = flag ? Color.Lime : Color.Red;
		}

		private void UpdateBarcodeStatus()
		{
			bool flag = false;
			if (barcodeEngine != null)
			{
				// Green only when at least one scanner is detected; a null engine counts as not
				// detected.
				flag = barcodeEngine.ScannerCount > 0;
			}
			string text = "Symbologic Status:  " + (flag ? "Connected" : "Unable to Detect");
			messageLabel.Text = text;
			messageLabel.ForeColor = flag ? Color.Black : Color.White;
			messageLabel.BackColor = flag ? Color.Lime : Color.Red;
		}

		private bool CheckPassword(string msg)
		{
			bool flag = false;
			using (frmEnterPassword frmEnterPassword = new frmEnterPassword())
			{
				if (frmEnterPassword.ShowDialog() == DialogResult.OK)
				{
					// Comparison is ordinal and case-sensitive; cancelling the dialog returns
					// false without showing the error box.
					if (!string.Equals(frmEnterPassword.Password, msg))
					{
						MessageBox.Show("Invalid Password", "Incorrect Password", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					else
					{
						flag = true;
					}
				}
			}
			return flag;
		}

		/// <summary>
		/// Reads the settings file again, so that changes made to it since the start take effect.
		/// </summary>
		private void GetConfigSettings()
		{
			App.Configuration.Read();
		}

		private void OnFormLoad(object sender, EventArgs e)
		{
			// Polling stays off while labels and the tab are reset.
			PollTimer.Enabled = false;
			SetStatus(InfoLabel, "", Color.Black, SystemColors.Control);
			detailLabel.Text = "";
			barcodeEngine.SelectScanner(activeScanner.ScannerID);
			statusLabel.Text = "";
			mainTabs.SelectedTab = mainTabPage;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
