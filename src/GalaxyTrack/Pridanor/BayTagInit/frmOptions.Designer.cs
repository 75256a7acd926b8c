namespace GalaxyTrack.Pridanor.BayTagInit
{
	public partial class frmOptions
	{
		/// <summary>
		/// Lays out the controls that the dialog's code uses: the side button that shows its tab, the
		/// "New Tag Preset" page (server address, log folder, port and host), the "Value mask" page (device,
		/// enable check box and interval), the password page, and the OK and Cancel buttons.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.buttonLayout = new System.Windows.Forms.TableLayoutPanel();
			this.nextButton = new System.Windows.Forms.Button();
			this.mainTabs = new System.Windows.Forms.TabControl();
			this.connectionTab = new System.Windows.Forms.TabPage();
			this.serverAddressBox = new System.Windows.Forms.TextBox();
			this.logFolderTextBox = new System.Windows.Forms.TextBox();
			this.portTextBox = new System.Windows.Forms.TextBox();
			this.hostTextBox = new System.Windows.Forms.TextBox();
			this.devicesTab = new System.Windows.Forms.TabPage();
			this.deviceComboBox = new System.Windows.Forms.ComboBox();
			this.enableDeviceCheckBox = new System.Windows.Forms.CheckBox();
			this.intervalBox = new System.Windows.Forms.TextBox();
			this.passwordTab = new System.Windows.Forms.TabPage();
			this.currentPasswordTextBox = new System.Windows.Forms.TextBox();
			this.newPasswordTextBox = new System.Windows.Forms.TextBox();
			this.confirmPasswordTextBox = new System.Windows.Forms.TextBox();
			this.savePasswordButton = new System.Windows.Forms.Button();
			this.revealButton = new System.Windows.Forms.Button();
			this.statusLabel = new System.Windows.Forms.Label();
			this.infoLabel = new System.Windows.Forms.Label();
			this.logNoteLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.buttonLayout.SuspendLayout();
			this.mainTabs.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonLayout
			// 
			this.buttonLayout.ColumnCount = 1;
			this.buttonLayout.Controls.Add(this.nextButton, 0, 0);
			this.buttonLayout.Location = new System.Drawing.Point(12, 12);
			this.buttonLayout.Name = "buttonLayout";
			this.buttonLayout.RowCount = 1;
			this.buttonLayout.Size = new System.Drawing.Size(120, 300);
			// 
			// nextButton
			// 
			this.nextButton.Name = "btnNext";
			this.nextButton.Size = new System.Drawing.Size(110, 30);
			this.nextButton.Text = "Next";
			this.nextButton.Click += new System.EventHandler(this.OnButtonClick);
			// 
			// mainTabs
			// 
			this.mainTabs.Controls.Add(this.connectionTab);
			this.mainTabs.Controls.Add(this.devicesTab);
			this.mainTabs.Controls.Add(this.passwordTab);
			this.mainTabs.Location = new System.Drawing.Point(140, 12);
			this.mainTabs.Name = "mainTabs";
			this.mainTabs.Size = new System.Drawing.Size(420, 300);
			// 
			// connectionTab
			// 
			this.connectionTab.Controls.Add(this.serverAddressBox);
			this.connectionTab.Controls.Add(this.logFolderTextBox);
			this.connectionTab.Controls.Add(this.portTextBox);
			this.connectionTab.Controls.Add(this.hostTextBox);
			this.connectionTab.Name = "New Tag Preset";
			this.connectionTab.Text = "New Tag Preset";
			this.serverAddressBox.Location = new System.Drawing.Point(10, 10);
			this.serverAddressBox.Name = "serverAddressBox";
			this.serverAddressBox.Size = new System.Drawing.Size(390, 20);
			this.logFolderTextBox.Location = new System.Drawing.Point(10, 40);
			this.logFolderTextBox.Name = "logFolderTextBox";
			this.logFolderTextBox.Size = new System.Drawing.Size(390, 20);
			this.portTextBox.Location = new System.Drawing.Point(10, 70);
			this.portTextBox.Name = "portTextBox";
			this.portTextBox.Size = new System.Drawing.Size(120, 20);
			this.hostTextBox.Location = new System.Drawing.Point(10, 100);
			this.hostTextBox.Name = "hostTextBox";
			this.hostTextBox.Size = new System.Drawing.Size(120, 20);
			// 
			// devicesTab
			// 
			this.devicesTab.Controls.Add(this.deviceComboBox);
			this.devicesTab.Controls.Add(this.enableDeviceCheckBox);
			this.devicesTab.Controls.Add(this.intervalBox);
			this.devicesTab.Name = "Value mask";
			this.devicesTab.Text = "Value mask";
			this.deviceComboBox.Location = new System.Drawing.Point(10, 10);
			this.deviceComboBox.Name = "deviceComboBox";
			this.deviceComboBox.Size = new System.Drawing.Size(250, 21);
			this.enableDeviceCheckBox.Location = new System.Drawing.Point(10, 40);
			this.enableDeviceCheckBox.Name = "enableDeviceCheckBox";
			this.enableDeviceCheckBox.Text = "Enabled";
			this.intervalBox.Location = new System.Drawing.Point(10, 70);
			this.intervalBox.Name = "intervalBox";
			this.intervalBox.Size = new System.Drawing.Size(120, 20);
			// 
			// passwordTab: the current password, the new one and its confirmation, and the button that saves it
			// 
			this.passwordTab.Controls.Add(this.currentPasswordTextBox);
			this.passwordTab.Controls.Add(this.newPasswordTextBox);
			this.passwordTab.Controls.Add(this.confirmPasswordTextBox);
			this.passwordTab.Controls.Add(this.savePasswordButton);
			this.passwordTab.Name = "passwordTab";
			this.passwordTab.Text = "Password";
			this.currentPasswordTextBox.Location = new System.Drawing.Point(10, 10);
			this.currentPasswordTextBox.Name = "currentPasswordTextBox";
			this.currentPasswordTextBox.PasswordChar = '*';
			this.currentPasswordTextBox.Size = new System.Drawing.Size(250, 20);
			this.newPasswordTextBox.Location = new System.Drawing.Point(10, 40);
			this.newPasswordTextBox.Name = "newPasswordTextBox";
			this.newPasswordTextBox.PasswordChar = '*';
			this.newPasswordTextBox.Size = new System.Drawing.Size(250, 20);
			this.confirmPasswordTextBox.Location = new System.Drawing.Point(10, 70);
			this.confirmPasswordTextBox.Name = "confirmPasswordTextBox";
			this.confirmPasswordTextBox.PasswordChar = '*';
			this.confirmPasswordTextBox.Size = new System.Drawing.Size(250, 20);
			this.savePasswordButton.Location = new System.Drawing.Point(10, 100);
			this.savePasswordButton.Name = "savePasswordButton";
			this.savePasswordButton.Text = "Save";
			this.savePasswordButton.Click += new System.EventHandler(this.OnSaveClicked);
			// 
			// revealButton, statusLabel, infoLabel, logNoteLabel
			// 
			this.revealButton.Location = new System.Drawing.Point(12, 320);
			this.revealButton.Name = "revealButton";
			this.revealButton.Text = "Reveal";
			this.statusLabel.Location = new System.Drawing.Point(140, 320);
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(420, 20);
			this.infoLabel.Location = new System.Drawing.Point(140, 345);
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.Size = new System.Drawing.Size(420, 20);
			this.logNoteLabel.Location = new System.Drawing.Point(140, 370);
			this.logNoteLabel.Name = "logNoteLabel";
			this.logNoteLabel.Size = new System.Drawing.Size(420, 20);
			// 
			// okButton, cancelButton
			// 
			this.okButton.Location = new System.Drawing.Point(400, 400);
			this.okButton.Name = "okButton";
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.OnOkClicked);
			this.cancelButton.Location = new System.Drawing.Point(485, 400);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
			// 
			// frmOptions
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(572, 435);
			this.Controls.Add(this.buttonLayout);
			this.Controls.Add(this.mainTabs);
			this.Controls.Add(this.revealButton);
			this.Controls.Add(this.statusLabel);
			this.Controls.Add(this.infoLabel);
			this.Controls.Add(this.logNoteLabel);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Name = "frmOptions";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.buttonLayout.ResumeLayout(false);
			this.mainTabs.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
