/*
 * Validates the option fields, saves them to the shared configuration, and keeps a column of
 * buttons in step with the tab control. ValidateInputs checks the fields one by one and stops at
 * the first failure: it shows a message, switches to the relevant tab and focuses the box.
 * SaveSettings relies on that check having passed before it parses the boxes and writes
 * App.Configuration. A button click highlights the button and turns its name into a tab page name.
 * ShowTab maps a page back to a button name to set the note label, and previousTab records the
 * page last shown.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using App2;

namespace GalaxyTrack.Pridanor.BayTagInit
{
    public partial class frmOptions : Form
    {
        /// <summary>
        /// Only one message appears per call, and the order of the checks decides which field gets
        /// focus when several are empty. The results on some paths come from
        /// BinaryResource.GetInt32 compared with zero rather than from literals.
        /// </summary>
        private bool ValidateInputs()
        {
            if (!validator.Validate(serverAddressBox))
            {
                MessageBox.Show("You must enter a New Tag Preset", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                mainTabs.SelectedTab = mainTabs.TabPages["New Tag Preset"];
                serverAddressBox.Focus();
                return BinaryResource.GetInt32(2172) != 0;
            }

            if (!validator.Validate(logFolderTextBox))
            {
                MessageBox.Show("You must enter a New Tag EPC", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                mainTabs.SelectedTab = mainTabs.TabPages["New Tag Preset"];
                logFolderTextBox.Focus();
                return BinaryResource.GetInt32(2192) != 0;
            }

            if (!validator.Validate(portTextBox))
            {
                MessageBox.Show("You must enter a default bin Qty.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                mainTabs.SelectedTab = mainTabs.TabPages["New Tag Preset"];
                portTextBox.Focus();
                return false;
            }

            if (!validator.Validate(hostTextBox))
            {
                MessageBox.Show("You must enter a Read timeout.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                mainTabs.SelectedTab = mainTabs.TabPages["New Tag Preset"];
                hostTextBox.Focus();
                return false;
            }

            if (!validator.Validate(intervalBox))
            {
                MessageBox.Show("You must enter a default value Mask defined.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                mainTabs.SelectedTab = mainTabs.TabPages["Value mask"];
                intervalBox.Focus();
                return BinaryResource.GetInt32(2244) != 0;
            }

            return BinaryResource.GetInt32(2248) != 0;
        }

        /// <summary>
        /// int.Parse throws on text that is not an integer or is out of range. If that happens, the
        /// properties assigned before the failing line keep their new values, but Write is never
        /// reached.
        /// </summary>
        private void SaveSettings()
        {
            App.Configuration.ServerAddress = serverAddressBox.Text;
            App.Configuration.LogFolder = logFolderTextBox.Text;
            App.Configuration.Port = int.Parse(portTextBox.Text);
            App.Configuration.Host = int.Parse(hostTextBox.Text);
            App.Configuration.RFIDSerialNumber = deviceComboBox.Text;
            App.Configuration.Interval = int.Parse(intervalBox.Text);
            App.Configuration.Write();
        }

        private void ShowTabForButton(Button button)
        {
            if (button == null)
            {
                return;
            }

            // The page name is a string table prefix followed by the button name, with a number of
            // leading characters cut off; BinaryResource.GetInt32 supplies that count.
            TabPage page = FindControlByName(mainTabs, string.Concat(StringTable.GetString(4751), button.Name.Substring(BinaryResource.GetInt32(2252)))) as TabPage;
            ShowTab(page, button);
        }

        private void ShowTab(TabPage page, Button button)
        {
            if (page == null)
            {
                return;
            }

            // Showing the page that is already recorded does nothing, so the note label keeps its
            // text.
            if (!Equals(page, previousTab))
            {
                mainTabs.SelectedTab = page;
                previousTab = page;
                if (button == null)
                {
                    // A caller that passes no button gets it back by the reverse name mapping in
                    // GetTabKey.
                    button = FindButtonByName(buttonLayout, GetTabKey(page));
                }

                if (button != null)
                {
                    logNoteLabel.Text = string.Concat(button.Text, StringTable.GetString(4758));
                    return;
                }

                // This text is used when no button in the layout matches the page.
                logNoteLabel.Text = StringTable.GetString(4775);
            }
        }

        /// <summary>
        /// Makes the text boxes under parent read-only, and disables its buttons, check boxes and lists,
        /// or undoes both.
        /// </summary>
        private void SetControlsReadOnly(Control parent, bool readOnly)
        {
            // The method calls itself on every child, including ones it did not change, so
            // controls inside panels or group boxes are reached too.
            foreach (Control control in parent.Controls)
            {
                if (control is TextBoxBase)
                {
                    ((TextBoxBase)control).ReadOnly = readOnly;
                }
                else if (control is ButtonBase || control is ListControl)
                {
                    control.Enabled = !readOnly;
                }
                SetControlsReadOnly(control, readOnly);
            }
        }

        private Button FindButtonByName(TableLayoutPanel panel, string name)
        {
            if (panel == null)
            {
                return null;
            }

            return FindControlByName(panel, name) as Button;
        }

        /// <summary>
        /// All direct children are compared before the search goes depth-first into each child. A
        /// shallow match therefore beats a deeper control with the same name. Names are compared
        /// ordinally and case-sensitively, and null is returned when nothing matches.
        /// </summary>
        private Control FindControlByName(Control parent, string name)
        {
            foreach (Control control in parent.Controls)
            {
                if (string.Equals(control.Name, name))
                {
                    return control;
                }
            }

            foreach (Control control in parent.Controls)
            {
                Control found = FindControlByName(control, name);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        private string GetTabKey(TabPage page)
        {
            // This is the inverse of the mapping in ShowTabForButton. Substring throws if the page
            // name is shorter than the count that is cut off.
            return string.Concat("btn", page.Name.Substring(BinaryResource.GetInt32(2256)));
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            HighlightButton(sender as Button);
        }

        /// <summary>
        /// All buttons are reset to the default colour before only the selected one is darkened.
        /// The foreach cast throws if buttonLayout holds a control that is not a Button.
        /// </summary>
        private void HighlightButton(Button selected)
        {
            foreach (Button button in buttonLayout.Controls)
            {
                button.BackColor = SystemColors.Control;
            }

            if (selected != null)
            {
                selected.BackColor = SystemColors.ControlDark;
                ShowTabForButton(selected);
            }
        }

        /// <summary>
        /// Days and milliseconds are dropped, and the seconds come from BinaryResource. Example: a
        /// span of 1.02:30:45 keeps Hours 2 and Minutes 30.
        /// </summary>
        private static TimeSpan TruncateToMinutes(TimeSpan span)
        {
            return new TimeSpan(span.Hours, span.Minutes, BinaryResource.GetInt32(2260));
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
