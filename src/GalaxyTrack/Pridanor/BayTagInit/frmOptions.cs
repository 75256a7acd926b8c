/*
 * Options dialog that, on load, applies the view-only state to every tab page, lists connected
 * FTDI bridge devices and registers field validation rules. Validated fields take their starting
 * values from App.Configuration, with limits and flags read from App2.BinaryResource at fixed
 * offsets; when an MxeControl is supplied, it sets the interval range instead. OK runs
 * ValidateInputs and only then SaveSettings before closing with DialogResult.OK. The password
 * tab's save button writes App.Configuration directly and at once, whether the dialog later ends
 * with OK or Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using NorthernApex.Windows.Forms;
using NorthernApex.FTDI;

namespace GalaxyTrack.Pridanor.BayTagInit
{
	public partial class frmOptions : Form
	{
		/// <summary>
		/// Reset to null on each load before the first tab is shown.
		/// </summary>
		private System.Windows.Forms.TabPage previousTab;

		/// <summary>
		/// May be null; BindValidationRules picks the interval limits and the enable check box
		/// setup depending on whether it is set.
		/// </summary>
		private MxeControl mxeControl;

		/// <summary>
		/// Set in the constructor and applied to every tab page in OnLoad.
		/// </summary>
		private bool viewOnly;

		/// <summary>
		/// Created in OnLoad after the device list is built, so it is null before the form has
		/// loaded.
		/// </summary>
		private NorthernApex.Windows.Forms.FormValidator validator;

		private System.ComponentModel.IContainer components;

		internal System.Windows.Forms.TableLayoutPanel buttonLayout;
		internal System.Windows.Forms.Button okButton;
		internal System.Windows.Forms.Button cancelButton;
		internal System.Windows.Forms.Button nextButton;
		internal System.Windows.Forms.TabControl mainTabs;
		internal System.Windows.Forms.TabPage connectionTab;
		internal System.Windows.Forms.Label hostLabel;
		internal System.Windows.Forms.TextBox hostTextBox;
		internal System.Windows.Forms.Label portLabel;
		internal System.Windows.Forms.TextBox portTextBox;
		internal System.Windows.Forms.Label timeoutLabel;
		internal System.Windows.Forms.TextBox serverAddressBox;
		internal System.Windows.Forms.TabPage devicesTab;
		internal System.Windows.Forms.CheckBox enableDeviceCheckBox;
		internal System.Windows.Forms.Label deviceLabel;
		internal System.Windows.Forms.ComboBox deviceComboBox;
		internal System.Windows.Forms.GroupBox optionsGroup;
		internal System.Windows.Forms.CheckBox autoConnectCheckBox;
		internal System.Windows.Forms.CheckBox autoStartCheckBox;
		internal System.Windows.Forms.CheckBox logCheckBox;
		internal System.Windows.Forms.CheckBox notifyCheckBox;
		internal System.Windows.Forms.Label serialLabel;
		internal System.Windows.Forms.TextBox serialTextBox;
		internal System.Windows.Forms.Label userLabel;
		internal System.Windows.Forms.Label passwordLabel;
		internal System.Windows.Forms.TextBox intervalBox;
		internal System.Windows.Forms.Label confirmLabel;
		internal System.Windows.Forms.Button revealButton;
		internal System.Windows.Forms.Label statusLabel;
		internal System.Windows.Forms.Label infoLabel;
		internal System.Windows.Forms.TabPage passwordTab;
		internal System.Windows.Forms.GroupBox alertsGroup;
		internal System.Windows.Forms.Label thresholdLabel;
		internal System.Windows.Forms.Button savePasswordButton;
		internal System.Windows.Forms.TextBox confirmPasswordTextBox;
		internal System.Windows.Forms.Label lowLabel;
		internal System.Windows.Forms.TextBox newPasswordTextBox;
		internal System.Windows.Forms.Label highLabel;
		internal System.Windows.Forms.TextBox currentPasswordTextBox;
		internal System.Windows.Forms.GroupBox emailGroup;
		internal System.Windows.Forms.TextBox emailTextBox;
		internal System.Windows.Forms.TextBox emailPasswordTextBox;
		internal System.Windows.Forms.Label emailServerLabel;
		internal System.Windows.Forms.TextBox emailServerTextBox;
		internal System.Windows.Forms.Label emailPortLabel;
		internal System.Windows.Forms.Button testEmailButton;
		internal System.Windows.Forms.Label emailStatusLabel;
		internal System.Windows.Forms.TabPage serverTab;
		internal System.Windows.Forms.Label serverLabel;
		internal System.Windows.Forms.TextBox serverTextBox;
		internal System.Windows.Forms.Button serverBrowseButton;
		internal System.Windows.Forms.TabPage loggingTab;
		internal System.Windows.Forms.CheckBox verboseCheckBox;
		internal System.Windows.Forms.Label logPathLabel;
		internal System.Windows.Forms.TextBox logPathTextBox;
		internal System.Windows.Forms.Label logSizeLabel;
		internal System.Windows.Forms.TextBox logSizeTextBox;
		internal System.Windows.Forms.Label logAgeLabel;
		internal System.Windows.Forms.TextBox logAgeTextBox;
		internal System.Windows.Forms.Label logLevelLabel;
		internal System.Windows.Forms.TextBox logLevelTextBox;
		internal System.Windows.Forms.Button logBrowseButton;
		internal System.Windows.Forms.Label logNoteLabel;
		internal System.Windows.Forms.Label logStatusLabel;
		internal System.Windows.Forms.Button logClearButton;
		internal System.Windows.Forms.Button logOpenButton;
		internal System.Windows.Forms.Label logFolderLabel;
		internal System.Windows.Forms.TextBox logFolderTextBox;

		/// <summary>
		/// Keeps the MxeControl reference passed in; the reveal button is visible only at Developer
		/// access level or above, and both labels start blank.
		/// </summary>
		public frmOptions(bool ViewOnly, ref MxeControl MxeCtrl)
		{

			this.InitializeComponent();

			this.viewOnly = ViewOnly;
			this.mxeControl = MxeCtrl;

			this.revealButton.Visible = (App.Configuration.Access >= (int)NorthernApex.Security.UserLevel.Developer);

			this.statusLabel.Text = null;
			this.infoLabel.Text = null;
		}
		protected override void OnLoad(EventArgs e)
		{

			base.OnLoad(e);

			// All pages get the same read-only state before the first tab is shown.
			foreach (TabPage Tab in this.mainTabs.TabPages)
			{
				this.SetControlsReadOnly(Tab, this.viewOnly);
			}

			this.previousTab = null;
			this.HighlightButton(this.nextButton);
			// Highlights the next button and opens its tab as the starting page.
			this.ShowTabForButton(this.nextButton);

			//Build FTDI device list;
			this.deviceComboBox.Items.Clear();
			// GetAllDevices fills the list and status through ref; the loop runs only when it
			// returns true, so on failure the combo box stays empty.
			var DeviceList = default(List<NorthernApex.FTDI.FTDI.DeviceInfo>);
			FTDI.StatusCode StatusCode = FTDI.StatusCode.OtherError;
			if (FTDI.GetAllDevices(ref DeviceList, ref StatusCode))
			{
				foreach (var DeviceInfo in DeviceList)
				{
					if (DeviceInfo.ID == FTDI.DeviceID_t.BridgeHID)
					{
						// Each BridgeHID device is added and selected in turn, so with several the
						// last one found ends up selected until BindValidationRules replaces the
						// selection.
						this.deviceComboBox.SelectedIndex = this.deviceComboBox.Items.Add(DeviceInfo.SerialNumber);
					}
				}
			}

			// Built after the combo box is filled, so BindValidationRules, run last, can select
			// the configured serial from the listed devices.
			this.validator = new NorthernApex.Windows.Forms.FormValidator();

			this.validator.MovingFocusToControl += this.Validator_MovingFocusToControl;

			this.BindValidationRules();

		}

		private void OnSaveClicked(object sender, System.EventArgs e)
		{

			// On a wrong current password only the error message is shown and nothing is written.
			if (App.Configuration.Password == this.currentPasswordTextBox.Text)
			{
				if (this.newPasswordTextBox.Text == this.confirmPasswordTextBox.Text)
				{

					// Saved to disk right away through Write, not held until OK; the three fields
					// are then cleared.
					App.Configuration.Password = this.newPasswordTextBox.Text;
					App.Configuration.Write();

					this.currentPasswordTextBox.Text = null;
					this.newPasswordTextBox.Text = null;
					this.confirmPasswordTextBox.Text = null;

					return;

				}

				MessageBoxEx.Show("Serial numbers do not match.", "Confirmation", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, 0);

				return;

			}

			MessageBoxEx.Show("Invalid Password", "Incorrect Password", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, 0);

		}

		private void OnOkClicked(object sender, System.EventArgs e)
		{

			// When validation fails the dialog stays open; settings are saved before DialogResult
			// is set, since setting it closes a modal form.
			if (this.ValidateInputs())
			{

				this.SaveSettings();

				this.DialogResult = System.Windows.Forms.DialogResult.OK;

			}

		}
		private void OnCancelClicked(object sender, System.EventArgs e)
		{

			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;

		}
		/// <summary>
		/// Ctrl.Parent is cast with as, so a control not placed directly on a tab page passes null
		/// to ShowTab.
		/// </summary>
		public void Validator_MovingFocusToControl(Control Ctrl)
		{
			this.ShowTab(Ctrl.Parent as TabPage, null);
		}
		private void BindValidationRules()
		{

			// Each AddProperty pairs a control with its configured value; numeric extras come from
			// fixed resource offsets, and integer ones become flags by comparing with zero.
			this.validator.AddProperty(this.serverAddressBox, App.Configuration.ServerAddress);
			this.validator.AddProperty(this.logFolderTextBox, App.Configuration.LogFolder, App2.BinaryResource.GetInt32(2048) != 0);

			this.validator.AddProperty(this.portTextBox, App.Configuration.Port, App2.BinaryResource.GetDouble(2052), App2.BinaryResource.GetDouble(2060), App2.BinaryResource.GetInt32(2068), App2.BinaryResource.GetInt32(2072) != 0, App2.BinaryResource.GetInt32(2076) != 0);
			this.validator.AddProperty(this.hostTextBox, App.Configuration.Host, App2.BinaryResource.GetDouble(2080), App2.BinaryResource.GetDouble(2088), App2.BinaryResource.GetInt32(2096), App2.BinaryResource.GetInt32(2100) != 0, App2.BinaryResource.GetInt32(2104) != 0);

			// FindStringExact returns -1 when the configured serial is not listed, which clears
			// the selection made in OnLoad.
			this.deviceComboBox.SelectedIndex = this.deviceComboBox.FindStringExact(App.Configuration.RFIDSerialNumber);

			// Without an MxeControl, the interval limits and the enable check box's state and
			// visibility all come from resource values, and the method returns early.
			if (this.mxeControl == null)
			{
				this.validator.AddProperty(this.intervalBox, App.Configuration.Interval, App2.BinaryResource.GetDouble(2108), App2.BinaryResource.GetDouble(2116), App2.BinaryResource.GetInt32(2124), App2.BinaryResource.GetInt32(2128) != 0, App2.BinaryResource.GetInt32(2132) != 0);
				this.enableDeviceCheckBox.Checked = App2.BinaryResource.GetInt32(2136) != 0;
				this.enableDeviceCheckBox.Visible = App2.BinaryResource.GetInt32(2140) != 0;
				return;
			}

			// With an MxeControl, its MinimumInterval and MaximumInterval bound the interval
			// field, and the enable check box is left as it is.
			this.validator.AddProperty(this.intervalBox, App.Configuration.Interval, this.mxeControl.MinimumInterval, this.mxeControl.MaximumInterval, App2.BinaryResource.GetInt32(2144), App2.BinaryResource.GetInt32(2148) != 0, App2.BinaryResource.GetInt32(2152) != 0);

		}

	}
}
