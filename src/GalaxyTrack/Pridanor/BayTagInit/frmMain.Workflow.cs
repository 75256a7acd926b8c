/*
 * Drives a bay-tag initialization workflow: a barcode scan is parsed into a location and checked
 * against the core service, then an RFID inventory runs, and when exactly one tag is seen, a
 * BayTag96 built from the scanned location is written to it. The currentTag and lastRfidTag fields
 * carry state between these handlers, so OnReadTagClicked and OnTagsInventoried depend on a prior
 * successful scan. The barcode scanner is disabled during the RFID phase and re-enabled when the
 * operator declines or the display is reset. The options handler reapplies changed settings to the
 * reader, poll timer and core connection, and WriteTagObservation reports a write result to the
 * core service.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;

using App2;

using GalaxyTrack.Pridanor.TagStructure;

using NorthernApex;
using NorthernApex.Zebra.BarcodeEngine;
using NorthernApex.RFID.ThingMagic;
using NorthernApex.RFID.ThingMagic.C1G2;
using NorthernApex.RFID.EPCglobal;
using NorthernApex.Logger;
using NorthernApex.GalaxyTrack.Pridanor.Core;

namespace GalaxyTrack.Pridanor.BayTagInit
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Opens options only after the configured password is accepted. It snapshots power, core
        /// address, station code and screen-clear interval first, so that after the dialog closes
        /// only the settings that changed are pushed to the reader, timer or core client.
        /// </summary>
        private void OnOptionsClicked(object sender, EventArgs e)
        {

            bool authorized = this.CheckPassword(App.Configuration.Password);
            if (!authorized)
            {
                return;
            }

            // The reader is passed by ref, so the dialog can replace the form's reader field.
            frmOptions options = new frmOptions(authorized, ref this.rfidReader);

            try
            {

                double currentReadPower = App.Configuration.TxPower_dBm;
                string currentCoreAddress = App.Configuration.CoreIPAdrs;
                string currentStationName = App.Configuration.InstalledResourceCode;
                double currentPollInterval = App.Configuration.WriteSuccessScreenClear_Seconds;

                options.ShowDialog();

                // reconnect the reader when its port was changed
                if (this.rfidReader.IsConnected)
                {
                    // The reader is stopped if the form is not yet created or the configured
                    // serial number differs from the connected reader's, and the next block
                    // restarts it with the configured serial.
                    if (!this.Created || this.rfidReader.SerialNumber != App.Configuration.RFIDSerialNumber)
                    {
                        this.rfidReader.Stop(1000);
                    }
                }

                // This also starts a reader that was not connected before the dialog opened.
                if (!this.rfidReader.IsConnected)
                {
                    this.rfidReader.SerialNumber = App.Configuration.RFIDSerialNumber;
                    this.rfidReader.Start();
                }

                if (currentReadPower != App.Configuration.TxPower_dBm)
                {
                    this.rfidReader.TxPower = App.Configuration.TxPower_dBm;
                }

                if (currentPollInterval != App.Configuration.WriteSuccessScreenClear_Seconds)
                {
                    // WriteSuccessScreenClear_Seconds is stored in seconds and the timer takes milliseconds, e.g. 2.5
                    // becomes 2500; the cast drops fractions of a millisecond.
                    this.PollTimer.Interval = (int)(App.Configuration.WriteSuccessScreenClear_Seconds * 1000);
                }

                // A change to either the core address or the station code triggers one reconnect.
                if (App.Configuration.CoreIPAdrs != currentCoreAddress ||
                    App.Configuration.InstalledResourceCode != currentStationName)
                {
                    this.ConnectCore();
                }

            }
            finally
            {
                // The dialog is disposed even if reapplying a setting throws.
                if (options != null)
                {
                    options.Dispose();
                }
            }

        }

        /// <summary>
        /// Returns to the scan state: it clears the scanned location, re-enables the scanner that
        /// OnBarcodeScanned disabled, blanks the labels and shows the main tab.
        /// </summary>
        private void ResetDisplay(object sender, EventArgs e)
        {

            this.currentTag = null;

            this.barcodeEngine.EnableScanner(this.activeScanner.ScannerID);
            this.detailLabel.Text = null;
            this.ReadingLabel.Text = null;
            this.ErrorLabel.Text = "";

            this.mainTabs.SelectTab(this.mainTabPage);

        }

        /// <summary>
        /// Writes the last scanned location to a tag without running an inventory, so currentTag
        /// must already be set by a scan.
        /// </summary>
        private void OnReadTagClicked(object sender, EventArgs e)
        {

            // The tag uses the Bay filter value plus the warehouse, aisle, bay and antenna
            // configuration parsed from the scanned barcode.
            BayTag96 tag = new BayTag96(BayTag96.FilterValues.Bay, this.currentTag.Warehouse, this.currentTag.Aisle, this.currentTag.Bay, this.currentTag.AntennaConfig);

            this.SetStatus(this.InfoLabel, "Waiting...", Color.Yellow, Color.Black);

            this.rfidReader.ClearWriteTagBuffer();
            // RFIDWriteTimeout_Seconds is in seconds and StartWriteTag takes milliseconds.
            this.rfidReader.StartWriteTag((int)(App.Configuration.RFIDWriteTimeout_Seconds * 1000), tag);

        }

        private void OnBarcodeScanned(NorthernApex.Zebra.BarcodeEngine.BarcodeScanData barcodeScanData)
        {

            this.detailLabel.Text = null;
            this.ErrorLabel.Text = null;
            this.ReadingLabel.Text = null;

            LocationListResponse clientResponse = null;

            // Whitespace-only scan data trims to empty and takes the else branch, which leaves
            // currentTag null.
            string data = barcodeScanData.Data.Trim();

            this.currentTag = null;

            if (!string.IsNullOrEmpty(data))
            {
                this.detailLabel.Text = data;
                this.currentTag = new TagLocation(data);
                this.ReadingLabel.Text = string.Concat(currentTag.Warehouse, ", ", currentTag.Aisle, ", ", currentTag.Bay);

                // When the lookup fails, the core client's LastError is shown and the scanner
                // stays enabled, so the operator can scan again.
                if (!this.coreClient.GetLocations(currentTag.Warehouse, currentTag.Aisle, currentTag.Bay, ref clientResponse))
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

            // The scanner is disabled so that another scan cannot replace currentTag while the
            // RFID phase is running.
            this.barcodeEngine.DisableScanner(this.activeScanner.ScannerID);

            // A count of zero means the location is unknown. Answering Yes continues and creates
            // it by writing the tag; any other answer re-enables the scanner and stays on the main
            // tab.
            if (clientResponse.LocationCnt == 0)
            {
                if (MessageBox.Show("Location does not exist, create this location?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly) != DialogResult.Yes)
                {
                    this.barcodeEngine.EnableScanner(this.activeScanner.ScannerID);
                    return;
                }
            }

            this.mainTabs.SelectTab(this.resultTabPage);

            // start reading the rfid tag
            this.SetStatus(this.InfoLabel, "Waiting...", Color.Yellow, Color.Black);
            this.rfidReader.StartInventory(1000);

        }

        private void SetStatus(Label label, string status, Color backColor, Color foreColor)
        {

            label.Text = status;
            label.BackColor = backColor;
            label.ForeColor = foreColor;

        }

        /// <summary>
        /// Logging defaults to Error level and is raised to Information when verbose logging is
        /// enabled.
        /// </summary>
        public void SetLoggingLevel()
        {

            // Settings are loaded first so the VerboseLoggingEnabled flag read below is current.
            this.GetConfigSettings();

            NorthernApex.Logger.LogLevel logLevel = NorthernApex.Logger.LogLevel.Error;
            if (App.Configuration.VerboseLoggingEnabled)
            {
                logLevel = NorthernApex.Logger.LogLevel.Information;
            }

            Log.Register(logLevel);
        }

        #region Reader Events

        /// <summary>
        /// Only exactly one tag moves on to the write. With several tags, a message is shown and
        /// the inventory is not stopped, so the next batch is handled the same way; an empty batch
        /// is ignored.
        /// </summary>
        private void OnTagsInventoried(List<RFIDTag> tags)
        {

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

            // The inventory is stopped before the write is started.
            this.rfidReader.StopInventoryWithWait(1000);

            this.lastRfidTag = tags[0];

            this.TagDetailsLabel.Text = string.Concat(this.lastRfidTag.TID, ", ", this.lastRfidTag.EPCString);

            LocationListResponse clientResponse = null;
            // The prompt appears only when the EPC lookup succeeds and finds no location. If the
            // lookup itself fails, no prompt is shown and the write still goes ahead.
            if (this.coreClient.GetLocationsByEpc(this.lastRfidTag.EPCString, ref clientResponse) && clientResponse.LocationCnt == 0)
            {
                // Declining repeats the ResetDisplay steps and also drops the inventoried tag.
                if (MessageBox.Show("Cannot resolve this tag against the database, would you like to create a record?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly) != DialogResult.Yes)
                {
                    this.lastRfidTag = null;  // reset
                    this.currentTag = null;

                    this.barcodeEngine.EnableScanner(this.activeScanner.ScannerID);
                    this.detailLabel.Text = null;
                    this.ErrorLabel.Text = "";
                    this.ReadingLabel.Text = null;

                    this.mainTabs.SelectTab(this.mainTabPage);

                    return;
                }
            }

            // The data written comes from the scanned barcode, not from the inventoried EPC.
            BayTag96 tag = new BayTag96(BayTag96.FilterValues.Bay, this.currentTag.Warehouse, this.currentTag.Aisle, this.currentTag.Bay, this.currentTag.AntennaConfig);

            this.rfidReader.ClearWriteTagBuffer();
            // ClearWriteTagBuffer runs first so tags from the inventory just stopped are not carried into
            // the write.
            this.rfidReader.StartWriteTag((int)(App.Configuration.RFIDWriteTimeout_Seconds * 1000), tag);

        }

        /// <summary>
        /// Builds an Initialization observation from the machine name, the new tag and the write
        /// status, then submits it. Success enables the poll timer, whose interval comes from
        /// WriteSuccessScreenClear_Seconds. Failure shows the core client's LastError in red.
        /// </summary>
        private void WriteTagObservation(WriteTagRecord writeTagRecord)
        {

            ObservationLocation observationLocation = new ObservationLocation(Environment.MachineName, writeTagRecord.NewTag, ObservationLocation.ObservationType.Initialization, writeTagRecord.Status);

            CoreResponse response = null;
            if (this.coreClient.SubmitObservation(observationLocation, ref response))
            {
                this.PollTimer.Enabled = true;

                return;
            }

            this.SetStatus(this.InfoLabel, this.coreClient.LastError, Color.Red, Color.White);

        }

        #endregion Reader Events

    }
}
