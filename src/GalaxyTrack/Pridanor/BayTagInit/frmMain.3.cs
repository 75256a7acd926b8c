using System;
using System.Linq;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;

using App2;

using GalaxyTrack.Pridanor.TagStructure;

using RenleTro;
using RenleTro.Zebra.BarcodeEngine;
using RenleTro.RFID.ThingMagic;
using RenleTro.RFID.ThingMagic.C1G2;
using RenleTro.RFID.EPCglobal;
using RenleTro.GalaxyTrack.Pridanor.Core;

namespace GalaxyTrack.Pridanor.BayTagInit
{
    public partial class frmMain : Form
    {
        private void OnOptionsClicked(object sender, EventArgs e)
        {

            // The options dialog opens only after the configured password check passes; a failed
            // check leaves all settings and the reader untouched.
            bool authorized = this.CheckPassword(Properties.Settings.Default.OptionsPassword);
            if (!authorized)
            {
                return;
            }

            frmOptions options = new frmOptions(authorized, ref this.rfidReader);

            try
            {

                // Settings are captured before the dialog so that afterwards only the values the
                // user actually changed are pushed to the reader, the timer and the service
                // connection.
                double currentReadPower = Properties.Settings.Default.ReadPower;
                string currentCoreAddress = Properties.Settings.Default.CoreAddress;
                string currentStationName = Properties.Settings.Default.StationName;
                double currentPollInterval = Properties.Settings.Default.PollInterval;

                options.ShowDialog();

                // reconnect the reader when its port was changed
                if (this.rfidReader.IsConnected)
                {
                    // The reader is also dropped when the form is no longer created, so it is not
                    // left connected to a closing window.
                    if (!this.Created || this.rfidReader.PortName != Properties.Settings.Default.ReaderPort)
                    {
                        this.rfidReader.Disconnect(1000);
                    }
                }

                // Runs after any disconnect above, so a changed port always ends with a connection
                // on the port now in settings.
                if (!this.rfidReader.IsConnected)
                {
                    this.rfidReader.PortName = Properties.Settings.Default.ReaderPort;
                    this.rfidReader.Connect();
                }

                if (currentReadPower != Properties.Settings.Default.ReadPower)
                {
                    this.rfidReader.ReadPower = Properties.Settings.Default.ReadPower;
                }

                if (currentPollInterval != Properties.Settings.Default.PollInterval)
                {
                    // PollInterval is stored in seconds and the timer takes milliseconds, e.g. 2.5
                    // becomes 2500; the cast drops fractions of a millisecond.
                    this.PollTimer.Interval = (int)(Properties.Settings.Default.PollInterval * 1000);
                }

                if (Properties.Settings.Default.CoreAddress != currentCoreAddress ||
                    Properties.Settings.Default.StationName != currentStationName)
                {
                    // The service connection is rebuilt when either the address or the station
                    // name changed, since both identify this station to the service.
                    this.ConnectCore();
                }

            }
            finally
            {
                // The dialog is disposed even if reconnecting the reader or the service throws.
                if (options != null)
                {
                    options.Dispose();
                }
            }

        }

        private void ResetDisplay(object sender, EventArgs e)
        {

            this.currentTag = null;

            // The scanner is re-enabled here because it is switched off while a scanned bay is
            // being written to a tag.
            this.barcodeEngine.EnableScanner(this.activeScanner.Id);
            this.detailLabel.Text = null;
            this.ReadingLabel.Text = null;
            this.ErrorLabel.Text = "";

            this.mainTabs.SelectTab(this.mainTabPage);

        }

        private void OnReadTagClicked(object sender, EventArgs e)
        {

            // Needs a bay from a prior scan; currentTag is null after a reset or an empty scan.
            BayTag96 tag = new BayTag96(BayTag96.FilterValues.Bay, this.currentTag.Lot, this.currentTag.ClinicCode, this.currentTag.Bay, this.currentTag.Location);

            this.SetStatus(this.InfoLabel, "Waiting...", Color.Yellow, Color.Black);

            this.rfidReader.ClearTags();
            // ReadTimeout is in seconds and WriteTag takes milliseconds.
            this.rfidReader.WriteTag((int)(Properties.Settings.Default.ReadTimeout * 1000), tag);

        }

        private void OnBarcodeScanned(RenleTro.Zebra.BarcodeEngine.BarcodeScanData barcodeScanData)
        {

            this.detailLabel.Text = null;
            this.ErrorLabel.Text = null;
            this.ReadingLabel.Text = null;

            LocationListResponse clientResponse = null;

            // Scanner data is trimmed so a code made only of whitespace is handled like an empty
            // scan.
            string data = barcodeScanData.Data.Trim();

            this.currentTag = null;

            if (!string.IsNullOrEmpty(data))
            {
                this.detailLabel.Text = data;
                this.currentTag = new TagLocation(data);
                this.ReadingLabel.Text = string.Concat(currentTag.Lot, ", ", currentTag.ClinicCode, ", ", currentTag.Bay);

                // On a failed lookup the scanner stays enabled so the bay can be scanned again.
                if (!this.coreClient.GetLocations(currentTag.Lot, currentTag.ClinicCode, currentTag.Bay, ref clientResponse))
                {
                    this.ErrorLabel.Text = string.Format(@"{0}", this.coreClient.LastError);
                    return;
                }
            }
            else
            {
                this.ErrorLabel.Text = string.Format(@"{0}", data);
                return;
            }

            // Scanning is paused from here until the tag is written or the user declines, so a
            // second scan cannot replace currentTag mid-write.
            this.barcodeEngine.DisableScanner(this.activeScanner.Id);

            if (clientResponse.LocationCnt > 0)
            {
                if (MessageBox.Show("Location does not exist, create this location?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly) != DialogResult.Yes)
                {
                    this.barcodeEngine.EnableScanner(this.activeScanner.Id);
                    return;
                }
            }

            this.mainTabs.SelectTab(this.resultTabPage);

            // start reading the rfid tag
            this.SetStatus(this.InfoLabel, "Waiting...", Color.Yellow, Color.Black);
            // Inventory results arrive in OnTagsInventoried, which stops the inventory once
            // exactly one tag is seen.
            this.rfidReader.StartInventory(1000);

        }

        private void SetStatus(Label label, string status, Color backColor, Color foreColor)
        {

            label.Text = status;
            label.BackColor = backColor;
            label.ForeColor = foreColor;

        }

        public void SetLoggingLevel()
        {

            // Settings are loaded first so the DebugLogging flag read below is current.
            this.GetConfigSettings();

            RenleTro.Logger.LogLevel logLevel = RenleTro.Logger.LogLevel.Error;
            if (Properties.Settings.Default.DebugLogging)
            {
                logLevel = RenleTro.Logger.LogLevel.Information;
            }

            RenleTro.Logger.Register(RenleTro.Logger.TraceListener.ToLogLevel(logLevel));
        }

        #region Reader Events

        private void OnTagsInventoried(List<RFIDTag> tags)
        {

            // More than one tag in range leaves the inventory running, so writing waits until only
            // one tag remains in the field.
            if (tags.Count > 1)
            {
                this.InfoLabel.Text = "Multiple tags read.";
                return;
            }

            if (tags.Count == 0)
            {
                return;
            }

            this.InfoLabel.Text = null;
            this.InfoLabel.Refresh();

            // Inventory is stopped before the write so the reader is not scanning and writing at
            // once.
            this.rfidReader.StopInventory(1000);

            this.lastRfidTag = tags[0];

            this.TagDetailsLabel.Text = string.Concat(this.lastRfidTag.TID, ", ", this.lastRfidTag.EPC);

            LocationListResponse clientResponse = null;
            if (this.coreClient.GetLocationsByEpc(this.lastRfidTag.EPC, ref clientResponse) && clientResponse.LocationCnt > 0)
            {
                if (MessageBox.Show("Cannot resolve this tag against the database, would you like to create a record?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly) != DialogResult.Yes)
                {
                    // Declining returns the screen to its starting state and re-enables scanning,
                    // as ResetDisplay does.
                    this.lastRfidTag = null;  // reset
                    this.currentTag = null;

                    this.barcodeEngine.EnableScanner(this.activeScanner.Id);
                    this.detailLabel.Text = null;
                    this.ErrorLabel.Text = "";
                    this.ReadingLabel.Text = null;

                    this.mainTabs.SelectTab(this.mainTabPage);

                    return;
                }
            }

            BayTag96 tag = new BayTag96(BayTag96.FilterValues.Bay, this.currentTag.Lot, this.currentTag.ClinicCode, this.currentTag.Bay, this.currentTag.Location);

            this.rfidReader.ClearTags();
            // ClearTags runs first so tags from the inventory just stopped are not carried into
            // the write.
            this.rfidReader.WriteTag((int)(Properties.Settings.Default.ReadTimeout * 1000), tag);

        }

        private void WriteTagObservation(WriteTagRecord writeTagRecord)
        {

            ObservationLocation observationLocation = new ObservationLocation(Environment.MachineName, writeTagRecord.EPC, ObservationLocation.ObservationType.Initialization, writeTagRecord.Status);

            CoreResponse response = null;
            if (this.coreClient.SubmitObservation(observationLocation, ref response))
            {
                // The poll timer restarts only after the observation is accepted; on failure it
                // stays off and the error is shown.
                this.PollTimer.Enabled = true;

                return;
            }

            this.SetStatus(this.InfoLabel, this.coreClient.LastError, Color.Red, Color.White);

        }

        #endregion Reader Events

    }
}
