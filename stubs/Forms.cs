// Stand-ins for the vendor library's form helpers (NorthernApex.Windows.Forms) and user levels
// (NorthernApex.Security): a validator that puts each setting into its control and checks the control's text
// against the setting's rule, and a message box.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace NorthernApex.Windows.Forms
{
    public class FormValidator
    {
        public delegate void MovingFocusToControlDelegate(Control Ctrl);

        /// <summary>Raised before the focus is moved to a control whose text breaks its rule.</summary>
        public event MovingFocusToControlDelegate MovingFocusToControl;

        private readonly Dictionary<Control, Func<string, bool>> _Rules = new Dictionary<Control, Func<string, bool>>();

        public void AddProperty(Control Ctrl, string Value, bool Required = true)
        {
            Ctrl.Text = Value;
            _Rules[Ctrl] = text => !Required || !string.IsNullOrWhiteSpace(text);
        }

        public void AddProperty(Control Ctrl, double Value, double Minimum, double Maximum, int Decimals, bool Required, bool Enabled)
        {
            Ctrl.Text = Value.ToString("F" + Decimals, CultureInfo.CurrentCulture);
            Ctrl.Enabled = Enabled;
            _Rules[Ctrl] = text =>
            {
                double number;
                if (string.IsNullOrWhiteSpace(text))
                {
                    return !Required;
                }
                return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number)
                    && number >= Minimum && number <= Maximum && Math.Round(number, Decimals) == number;
            };
        }

        /// <summary>True when the control's text keeps its rule; otherwise the control gets the focus.</summary>
        public bool Validate(Control Ctrl)
        {
            Func<string, bool> rule;
            if (!_Rules.TryGetValue(Ctrl, out rule) || rule(Ctrl.Text))
            {
                return true;
            }
            MovingFocusToControlDelegate moving = MovingFocusToControl;
            if (moving != null)
            {
                moving(Ctrl);
            }
            Ctrl.Focus();
            return false;
        }
    }

    public static class MessageBoxEx
    {
        public static DialogResult Show(string Text, string Caption, MessageBoxButtons Buttons, MessageBoxIcon Icon, MessageBoxDefaultButton DefaultButton, MessageBoxOptions Options)
        {
            return MessageBox.Show(Text, Caption, Buttons, Icon, DefaultButton, Options);
        }
    }
}

namespace NorthernApex.Security
{
    public enum UserLevel { Operator, Supervisor, Administrator, Developer }
}
