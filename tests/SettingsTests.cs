/*
 * Tests the settings store, the password dialog and the options form, with the data folder
 * redirected into a new temporary directory before any test touches App. StartApp runs App's
 * start-up again, and ReadFresh builds a separate AppConfig, so a test can check what reached the
 * disk and not only what is held in memory. Dialog tests drive the WinForms controls directly:
 * buttons are pressed through PerformClick or through OnClick by reflection, and a timer closes
 * message boxes and records their captions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalaxyTrack.Pridanor.BayTagInit;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BayTagInit.Tests
{
    /// <summary>
    /// The settings store (App.Configuration), the password dialog and the options' saving. The data folder is a
    /// temporary one: the framework takes it from XDG_CONFIG_HOME (APPDATA on Windows).
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// A new GUID each time the class loads, so separate runs never share a settings folder.
        /// </summary>
        private static readonly string ConfigHome = Path.Combine(Path.GetTempPath(), "BayTagInit.Tests." + Guid.NewGuid().ToString("N"));

        static SettingsTests()
        {
            // The static constructor runs before any test body, so the variables are in place
            // before the first call that looks up the data folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ConfigHome);
            Environment.SetEnvironmentVariable("APPDATA", ConfigHome);
        }

        private static string SettingsFile
        {
            // The settings file carries no extension; its backups take the same name plus
            // ".<digits>.json".
            get { return Path.Combine(App.GetDataFolder(), AppConfig.ProductNamespace); }
        }

        /// <summary>Runs App's start-up again, as the first use of App.Configuration does.</summary>
        private static void StartApp()
        {
            // Invoking the type initializer by reflection runs the static constructor again, which
            // the runtime on its own would run only once.
            typeof(App).TypeInitializer.Invoke(null, null);
        }

        private static AppConfig ReadFresh()
        {
            var config = new AppConfig();
            config.Initialize();
            return config;
        }

        /// <summary>Runs the action, closing every message box that it shows; gives their captions.</summary>
        private static List<string> ClosingMessageBoxes(Action action)
        {
            var closed = new List<string>();
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    // ToList takes a copy first, because closing a form changes
                    // Application.OpenForms during the loop.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                    {
                        closed.Add(box.Text);
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return closed;
        }

        private static void Click(Button button)
        {
            // Calls the protected OnClick so that the Click handlers run on a form that was never
            // shown; PerformClick acts only when the button can be selected.
            typeof(Button).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void FirstUse_CreatesTheDataFolderAndAFileOfTheDefaults()
        {
            // Removes the whole folder so that start-up finds neither the folder nor the file.
            if (Directory.Exists(ConfigHome))
            {
                Directory.Delete(ConfigHome, true);
            }

            StartApp();

            Assert.True(File.Exists(SettingsFile));
            JObject saved = JObject.Parse(File.ReadAllText(SettingsFile));
            Assert.Equal(21.0, (double)saved["TxPower_dBm"]);
            Assert.Equal(3.5, (double)saved["RFIDWriteTimeout_Seconds"]);
            Assert.Equal("001", (string)saved["BayTag_Warehouse"]);
            Assert.Equal("127.0.0.1", (string)saved["CoreIPAdrs"]);
            Assert.Equal(20051, (int)saved["CorePort"]);
        }

        [Fact]
        public void Write_IsReadBackByAFreshAppConfigOnTheSameFile()
        {
            App.Configuration.InstalledResourceCode = "STATION-7";
            App.Configuration.TxPower_dBm = 18.5;
            App.Configuration.Write();

            AppConfig fresh = ReadFresh();

            Assert.Equal("STATION-7", fresh.InstalledResourceCode);
            Assert.Equal(18.5, fresh.TxPower_dBm);
        }

        [Fact]
        public void UnparsableFile_IsMovedToADatedBackup_AndReplacedByTheDefaults()
        {
            // Writes first so that the folder and the file exist, then spoils the file. Standard
            // error is captured because the logger writes there, and it is restored in the finally
            // block even if start-up throws.
            App.Configuration.Write();
            File.WriteAllText(SettingsFile, "{ this is not json");
            var log = new StringWriter();
            TextWriter stderr = Console.Error;
            Console.SetError(log);
            try
            {
                StartApp();
            }
            finally
            {
                Console.SetError(stderr);
            }

            // Single requires exactly one backup; deleting it at the end keeps the next run from
            // finding two.
            string backup = Directory.GetFiles(App.GetDataFolder(), AppConfig.ProductNamespace + ".*.json").Single();
            Assert.Matches(@"\.\d{14}\.json$", backup);
            Assert.Equal("{ this is not json", File.ReadAllText(backup));
            Assert.Equal(21.0, (double)JObject.Parse(File.ReadAllText(SettingsFile))["TxPower_dBm"]);
            // Only the part of the message before its first '{' is compared, since the remainder
            // is filled in at run time.
            Assert.Contains(Global.MSG_CONFIGERR.Substring(0, Global.MSG_CONFIGERR.IndexOf('{')), log.ToString());
            Assert.Contains("JsonReaderException", log.ToString());
            File.Delete(backup);
        }

        [Fact]
        public void PasswordDialog_OkGivesTheTypedPassword_CancelGivesNone()
        {
            using (var dialog = new frmEnterPassword())
            {
                // Shown fires once the dialog is on screen, so the typed text and the click land
                // on a visible form and end ShowDialog.
                dialog.Shown += (sender, e) => { dialog.passwordBox.Text = "secret"; dialog.okButton.PerformClick(); };
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                Assert.Equal("secret", dialog.Password);
            }
            using (var dialog = new frmEnterPassword())
            {
                dialog.Shown += (sender, e) => { dialog.passwordBox.Text = "secret"; dialog.cancelButton.PerformClick(); };
                Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
                // Cancel gives no password even though text was typed.
                Assert.Null(dialog.Password);
            }
        }

        [Fact]
        public void OptionsSave_ChangesThePassword_OnlyWithTheCurrentOneAndAConfirmedNewOne()
        {
            App.Configuration.Password = "old";
            // The options form is built with no reader.
            MxeControl reader = null;
            using (var options = new frmOptions(false, ref reader))
            {
                options.currentPasswordTextBox.Text = "wrong";
                options.newPasswordTextBox.Text = options.confirmPasswordTextBox.Text = "new";
                // A wrong current password shows one box, captioned "Incorrect Password", and
                // leaves the stored password unchanged.
                Assert.Equal(new[] { "Incorrect Password" }, ClosingMessageBoxes(() => Click(options.savePasswordButton)));
                Assert.Equal("old", App.Configuration.Password);

                options.currentPasswordTextBox.Text = "old";
                options.confirmPasswordTextBox.Text = "other";
                // A confirmation that differs from the new password is refused in the same way,
                // with a box captioned "Confirmation".
                Assert.Equal(new[] { "Confirmation" }, ClosingMessageBoxes(() => Click(options.savePasswordButton)));
                Assert.Equal("old", App.Configuration.Password);

                options.confirmPasswordTextBox.Text = "new";
                Click(options.savePasswordButton);
                // The change must reach both the shared configuration and the file, and all three
                // boxes must be emptied afterwards.
                Assert.Equal("new", App.Configuration.Password);
                Assert.Equal("new", ReadFresh().Password);
                Assert.Equal("", options.currentPasswordTextBox.Text + options.newPasswordTextBox.Text + options.confirmPasswordTextBox.Text);
            }
        }

        [Fact]
        public void OptionsSaveSettings_WritesTheDialogsValues()
        {
            MxeControl reader = null;
            using (var options = new frmOptions(false, ref reader))
            {
                options.serverAddressBox.Text = "core.local";
                options.logFolderTextBox.Text = "/tmp/logs";
                options.portTextBox.Text = "20052";
                options.hostTextBox.Text = "7";
                options.deviceComboBox.Text = "/tmp/field.txt";
                options.intervalBox.Text = "30";
                // SaveSettings is private, so reflection calls it. The port, host and interval are
                // typed as text and must come back from a fresh read as numbers. The device box is
                // saved as RFIDSerialNumber.
                typeof(frmOptions).GetMethod("SaveSettings", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(options, null);
            }

            AppConfig fresh = ReadFresh();
            Assert.Equal("core.local", fresh.ServerAddress);
            Assert.Equal("/tmp/logs", fresh.LogFolder);
            Assert.Equal(20052, fresh.Port);
            Assert.Equal(7, fresh.Host);
            Assert.Equal("/tmp/field.txt", fresh.RFIDSerialNumber);
            Assert.Equal(30, fresh.Interval);
        }
    }
}
