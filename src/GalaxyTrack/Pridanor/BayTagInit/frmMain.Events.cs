/*
 * Handles callbacks from the Galaxy Track core client, the MXE RFID reader and the barcode engine,
 * and keeps the form's status labels, tabs and action button in step with them. Each handler that
 * may be raised off the UI thread checks InvokeRequired and re-posts itself with BeginInvoke
 * before touching any control. When the MXE connects, ConnectCore is called, so the core link
 * follows the reader link. Tag reads and barcode scans are passed on to OnTagsInventoried and
 * OnBarcodeScanned. The handlers share coreClient, activeScanner, barcodeEngine and rfidReader.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorthernApex.Zebra.BarcodeEngine;
using NorthernApex.RFID.ThingMagic.C1G2;
using NorthernApex.GalaxyTrack.Pridanor.Core;
using NorthernApex.Logger;

namespace GalaxyTrack.Pridanor.BayTagInit
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Unsubscribes both handlers so a discarded client can no longer call into the form, after
        /// passing 500 to DeregisterFromEvents; coreClient ends up null either way, so a second
        /// call does nothing.
        /// </summary>
        private void DetachCoreClient()
        {
            if (coreClient != null)
            {
                coreClient.DeregisterFromEvents(500);
                coreClient.ConnectionStatusChanged -= OnConnectionStatusChanged;
                coreClient.AuthenticationChanged -= OnAuthenticationChanged;
            }
            coreClient = null;
        }

        private void OnConnectionStatusChanged(object sender, bool connected)
        {
            // BeginInvoke queues the same handler with the same arguments on the UI thread and
            // returns at once; the queued call then takes the else branch.
            if (this.InvokeRequired)
                this.BeginInvoke(new CoreClientControl.ConnectionStatusChangedDelegate(OnConnectionStatusChanged), sender, connected);
            else
            {
                // A disconnect sends the user back to the connect page, while a connect only
                // clears the label once the handle exists; UpdateCoreStatus runs in both cases.
                if (!connected)
                {
                    statusLabel.Text = "Disconnected from Galaxy Track";
                    this.mainTabs.SelectedTab = connectPage;
                }
                else if (this.IsHandleCreated)
                    statusLabel.Text = string.Empty;
                UpdateCoreStatus();
            }
        }

        private void OnAuthenticationChanged(object sender, CoreAuthResponse authResponse)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new CoreClientControl.AuthenticationChangedDelegate(OnAuthenticationChanged), sender, authResponse);
            else
            {
                // An error response shows its message and returns early, so the tab and the
                // scanner link stay as they are.
                if (authResponse.IsErrorResponse)
                {
                    statusLabel.Text = authResponse.ErrMsg;
                    return;
                }

                if (this.IsHandleCreated)
                {
                    //Clear msg
                    statusLabel.Text = string.Empty;
                    detailLabel.Text = string.Empty;
                    ReadingLabel.Text = string.Empty;
                    // Uses activeScanner, so it relies on OnScannerConnectionChanged having
                    // already set a scanner.
                    barcodeEngine.allowCommsWithLinea(activeScanner.ScannerID);

                    statusLabel.Text = string.Empty;
                    this.mainTabs.SelectedTab = mainTabPage;
                }
                else
                    statusLabel.Text = "No galaxy";
            }

        }

        /// <summary>
        /// Any exception here, including one from ConnectCore, is logged at Debug level and
        /// swallowed, so a failed core connection does not escape the event.
        /// </summary>
        void OnMxeConnectionChanged(bool connected)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(
                      new MxeControl.ConnectionStatusChangedDelegate(OnMxeConnectionChanged),
                      connected);
                    return;
                }

                UpdateMxeStatus();
                // Only a new MXE connection starts the core connection; a lost one just refreshes
                // the MXE status.
                if (connected)
                    ConnectCore();
            }
            catch (Exception ex)
            {
                Log.AddEvent(LogLevel.Debug, "Epic fail: FrmMxe {0} {1} PARSE ERROR: {2}", this.Handle, "MXE_MSG_FAILURE", ex);
            }
        }

        void OnRfidTagsRead(MxeControl sender, List<RFIDTag> rfidTags)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(
                  new MxeControl.RFIDTagsReadDelegate(OnRfidTagsRead),
                  sender,
                  rfidTags);
                return;
            }

            // The tag list is passed on as received, on the UI thread.
            OnTagsInventoried(rfidTags);
        }

        void OnTagWriteResponse(object sender, WriteTagRecord writeTagRecord)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(
                  new MxeControl.TagWriteResponseDelegate(OnTagWriteResponse),
                  sender,
                  writeTagRecord);
                return;
            }

            // Only WriteError re-enables actionButton here; the other statuses leave it as it is, and
            // only Verified records a tag observation.
            switch (writeTagRecord.Status)
            {
                case WriteTagRecord.TagStatus.WriteError:
                    SetStatus(InfoLabel, string.Format("Operation Error: {0}", writeTagRecord.NewTag), Color.Red, Color.White);
                    actionButton.Enabled = true;
                    break;
                case WriteTagRecord.TagStatus.AlreadyEncodedTag:
                    SetStatus(InfoLabel, string.Format("Expected {0} Found {1}", writeTagRecord.NewTag, writeTagRecord.OriginalTag), Color.White, Color.Red);
                    break;
                case WriteTagRecord.TagStatus.Expired:
                    SetStatus(InfoLabel, string.Format("Operation Error: {0}", writeTagRecord.Status), Color.White, Color.Red);
                    break;
                case WriteTagRecord.TagStatus.Visibility:
                    SetStatus(InfoLabel, string.Format("Operation Error: {0}", writeTagRecord.Status), Color.White, Color.Red);
                    break;
                // The observation is recorded only after the success text is shown, and only for
                // verified tags.
                case WriteTagRecord.TagStatus.Verified:
                    SetStatus(InfoLabel, string.Format("Write and lock successful: {0}", writeTagRecord.NewTag), Color.White, Color.Green);

                    WriteTagObservation(writeTagRecord);
                    break;
            }
        }

        void OnRfidProcessTimeout(MxeControl sender)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(
                  new MxeControl.RFIDProcessTimeoutDelegate(OnRfidProcessTimeout),
                  sender);
                return;
            }

            // Stops the pending write on the reader before re-enabling actionButton, so the user
            // can start the operation again.
            rfidReader.StopWriteTag();
            SetStatus(InfoLabel, "Timed out", Color.Red, Color.White);
            actionButton.Enabled = true;
        }

        private void OnBarcodeRead(scanner scanner, BarcodeScanData scanData)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(
                  new BarcodeEngine.BarcodeReadDelegate(OnBarcodeRead),
                  scanner,
                  scanData);
                return;
            }

            OnBarcodeScanned(scanData);
        }

        private void OnScannerConnectionChanged(scanner scanner, bool arrived)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(
                  new BarcodeEngine.ScannerConnectionChangeDelegate(OnScannerConnectionChanged),
                  scanner,
                  arrived);
                return;
            }
            // activeScanner is replaced even when arrived is false, so a scanner that has just
            // left still becomes the active one.
            activeScanner = scanner;
            // Only a scanner whose model number is exactly "TravelCase" is switched to cradle
            // mode; the comparison is case-sensitive and throws if ModelNumber is null.
            if (scanner.ModelNumber.Equals("TravelCase"))
                barcodeEngine.useCurrentCradle(
                    activeScanner.ScannerID,
                    useUSBHostMode: USBHostMode.LINEAR_TYPE_A,
                    useApostropheHack: false,
                    useTildeHack: false);

            UpdateBarcodeStatus();

            // Runs for arrivals and departures alike: it clears all the labels, including
            // InfoLabel, re-allows comms for the active scanner and shows the main tab.
            if (this.IsHandleCreated)
            {
                //Clear msg
                statusLabel.Text = string.Empty;
                detailLabel.Text = string.Empty;
                ReadingLabel.Text = string.Empty;
                barcodeEngine.allowCommsWithLinea(activeScanner.ScannerID);
                InfoLabel.Text = string.Empty;
                this.mainTabs.SelectedTab = mainTabPage;
            }

            // Only the scanner ID and serial number fill the two placeholders, so the GUID and the
            // connected or disconnected text are passed but do not appear in the logged message.
            Log.AddEvent(LogLevel.Debug, string.Format("{0} - Connected to Galaxy Track: {1}", scanner.ScannerID, scanner.serialnumber, scanner.GUID, arrived ? "Connected" : "Disconnected"));
        }

        private void OnMenuButtonClick(object sender, EventArgs e)
        {
            // Opens the context menu at the screen position of the connect button's top-left
            // corner.
            contextMenu.Show(connectButton.PointToScreen(new Point(0, 0)), ToolStripDropDownDirection.Default);
        }

        private void OnExitClicked(object sender, EventArgs e)
        {
            // The exit handler only brings the form to the front; it does not close anything.
            this.Activate();
        }
    }
}
