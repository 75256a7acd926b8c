/*
 * Refreshes the main form's status display and handles a few form-level actions: a password
 * prompt, a settings reload, a poll timer reset and disposal. The three status methods each paint
 * one label black on lime when their device is detected, and white on red otherwise. Each of them
 * treats a null rfidReader, coreClient or barcodeEngine as the failure state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalaxyTrack.Pridanor.BayTagInit
{
	public partial class frmMain : Form
	{
		private void UpdateMxeStatus()
		{
			bool enabled = false;
			string statusMessage = "MXE not available";
			if (rfidReader != null)
			{
				// The label turns green only while the form is visible, even when a reader exists.
				enabled = Visible;
				statusMessage = rfidReader.GetStatusMessage();
			}
			connectionLabel.Text = "MXE Status: " + statusMessage;
			connectionLabel.ForeColor = enabled ? Color.Black : Color.White;
			connectionLabel.BackColor = enabled ? Color.Lime : Color.Red;
		}

		private void UpdateCoreStatus()
		{
			bool connected = false;
			if (coreClient != null)
			{
				connected = coreClient.IsConnected;
				if (!connected)
				{
					// statusLabel changes only for reader states 0 and 1, and other disconnected
					// states leave its earlier text in place.
					if (coreClient.ReaderState == 0 || coreClient.ReaderState == 1)
					{
						statusLabel.Text = "RFID Status: Connecting - " + coreClient.StatusMessage;
					}
				}
			}
			// coreStatusLabel carries the RFID status, while statusLabel above carries the
			// connecting detail.
			coreStatusLabel.Text = "RFID Status: " + (connected ? "Connected" : "Unable to Detect");
			coreStatusLabel.ForeColor = connected ? Color.Black : Color.White;
			coreStatusLabel.BackColor = connected ? Color.Lime : Color.Red;
		}

		private void UpdateBarcodeStatus()
		{
			bool detected = false;
			if (barcodeEngine != null)
			{
				// Zero scanners counts the same as having no engine at all.
				detected = barcodeEngine.ScannerCount > 0;
			}
			barcodeStatusLabel.Text = "Symbologic Status:  " + (detected ? "Connected" : "Unable to Detect");
			barcodeStatusLabel.ForeColor = detected ? Color.Black : Color.White;
			barcodeStatusLabel.BackColor = detected ? Color.Lime : Color.Red;
		}

		private bool CheckPassword(string password)
		{
			bool passed = false;
			using (frmEnterPassword frmEnterPassword = new frmEnterPassword())
			{
				// Cancelling the dialog returns false with no message, and only an exact,
				// case-sensitive match returns true.
				if (frmEnterPassword.ShowDialog() == DialogResult.OK)
				{
					if (!string.Equals(frmEnterPassword.Password, password))
					{
						MessageBox.Show("Invalid Password", "Incorrect Password", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					else
					{
						passed = true;
					}
				}
			}
			return passed;
		}

		/// <summary>
		/// Reads the settings file again, so that changes made to it since the start take effect.
		/// </summary>
		private void GetConfigSettings()
		{
			App.Configuration.Read();
		}

		private void OnPollTimerTick(object sender, EventArgs e)
		{
			// The timer switches itself off first, so this reset runs once until something enables
			// the timer again.
			PollTimer.Enabled = false;
			SetStatus(InfoLabel, "", Color.Black, SystemColors.Control);
			detailLabel.Text = "";
			barcodeEngine.SelectScanner(activeScanner.ScannerID);
			statusLabel.Text = "";
			mainTabs.SelectedTab = mainTabPage;
		}

		protected override void Dispose(bool disposing)
		{
			// The designer components are released only on an explicit dispose, not from a
			// finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
