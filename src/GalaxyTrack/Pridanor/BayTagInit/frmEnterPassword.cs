/*
 * Modal password prompt: OK copies the masked text box into Password and returns DialogResult.OK,
 * while Cancel or Escape returns Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GalaxyTrack.Pridanor.BayTagInit
{
	public class frmEnterPassword : global::System.Windows.Forms.Form
	{
		/// <summary>
		/// Only the OK handler sets this, so after Cancel it keeps its earlier value, which is null
		/// on a new form.
		/// </summary>
		private string _mPassword;

		private IContainer components;

		internal Label promptLabel;

		internal Label hintLabel;

		internal TextBox passwordBox;

		internal Button cancelButton;

		internal Button okButton;

		public string Password
		{
			get
			{
				return _mPassword;
			}
			private set
			{
				_mPassword = value;
			}
		}

		public frmEnterPassword()
		{
			InitializeComponent();
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			Password = passwordBox.Text;
			// Setting DialogResult before Close makes ShowDialog return OK to the caller.
			base.DialogResult = global::System.Windows.Forms.DialogResult.OK;
			Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			base.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			promptLabel = new global::System.Windows.Forms.Label();
			hintLabel = new global::System.Windows.Forms.Label();
			passwordBox = new global::System.Windows.Forms.TextBox();
			okButton = new global::System.Windows.Forms.Button();
			cancelButton = new global::System.Windows.Forms.Button();
			SuspendLayout();
			promptLabel.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			promptLabel.BorderStyle = BorderStyle.None;
			promptLabel.Location = new global::System.Drawing.Point(13, 116);
			promptLabel.Name = "labelInformation";
			promptLabel.Size = new global::System.Drawing.Size(381, 75);
			promptLabel.TabIndex = 0;
			hintLabel.AutoSize = true;
			hintLabel.Font = new global::System.Drawing.Font("Arial", 15.75f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, (byte)0);
			hintLabel.Location = new global::System.Drawing.Point(8, 13);
			hintLabel.Name = "pictureBox1";
			hintLabel.Size = new global::System.Drawing.Size(348, 25);
			hintLabel.TabIndex = 3;
			hintLabel.Text = "Enter System Management Password";
			passwordBox.Font = new global::System.Drawing.Font("Arial", 9f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, (byte)0);
			passwordBox.Location = new global::System.Drawing.Point(13, 82);
			passwordBox.Name = "textPassword";
			passwordBox.PasswordChar = '*';
			passwordBox.Size = new global::System.Drawing.Size(381, 21);
			passwordBox.TabIndex = 12;
			okButton.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right;
			okButton.Font = new global::System.Drawing.Font("Arial", 9f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, (byte)0);
			okButton.Location = new global::System.Drawing.Point(71, 202);
			okButton.Name = "buttonOk";
			okButton.Size = new global::System.Drawing.Size(121, 33);
			okButton.TabIndex = 20;
			okButton.Text = "OK";
			okButton.UseVisualStyleBackColor = true;
			okButton.Click += new global::System.EventHandler(buttonOk_Click);
			cancelButton.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right;
			cancelButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
			cancelButton.Font = new global::System.Drawing.Font("Arial", 9f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, (byte)0);
			cancelButton.Location = new global::System.Drawing.Point(200, 202);
			cancelButton.Name = "buttonCancel";
			cancelButton.Size = new global::System.Drawing.Size(121, 33);
			cancelButton.TabIndex = 21;
			cancelButton.Text = "Cancel";
			cancelButton.UseVisualStyleBackColor = true;
			cancelButton.Click += new global::System.EventHandler(buttonCancel_Click);
			base.AcceptButton = okButton;
			base.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			base.CancelButton = cancelButton;
			base.ClientSize = new global::System.Drawing.Size(405, 247);
			base.ControlBox = false;
			base.Controls.Add(promptLabel);
			base.Controls.Add(hintLabel);
			base.Controls.Add(passwordBox);
			base.Controls.Add(okButton);
			base.Controls.Add(cancelButton);
			base.Name = "frmEnterPassword";
			base.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = "Login";
			base.TopMost = true;
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
