/*
 * Sets up a maximized form that links a barcode scanner engine, a USB RFID reader and a
 * GalaxyTrack core client. On load it clears the result labels, shows version and status, and
 * looks up the attached reader's serial number, saving it to the configuration when one is found.
 * It then sets the poll timer from the configured seconds and connects the barcode engine before
 * the RFID reader, because the reader is only started once that serial number is known. AppReady
 * reports true only when all three links are up. On close the barcode engine is released first,
 * then the core client and reader are stopped together with a 500 ms timeout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Westwind.Utilities;

using NorthernApex;
using NorthernApex.Logger;
using NorthernApex.Threading;
using NorthernApex.FTDI;
using NorthernApex.Zebra.BarcodeEngine;
using NorthernApex.RFID.EPCglobal;
using NorthernApex.RFID.ThingMagic;
using NorthernApex.RFID.ThingMagic.C1G2;
using NorthernApex.GalaxyTrack.Pridanor.Core;

using GalaxyTrack.Pridanor.TagStructure;
using GalaxyTrack.Pridanor.BayTagInit.Properties;

using App2;

namespace GalaxyTrack.Pridanor.BayTagInit
{
    public partial class frmMain : Form
    {
        #region Member Declarations
        /// <summary>
        /// Stays null until ConnectBarcode runs; BarcodeConnected treats null as not connected.
        /// </summary>
        private BarcodeEngine                                           barcodeEngine               = null;
        private TagLocation                                             currentTag                  = null;
        private RFIDTag                                                 lastRfidTag                 = null;
        private CoreClientControl                                       coreClient                  = null;
        /// <summary>
        /// Set to each scanner in turn inside the ConnectBarcode loop, so afterwards it holds the
        /// last scanner enumerated.
        /// </summary>
        private scanner                                                 activeScanner               = null;

        #region Childen Controls
        private System.ComponentModel.IContainer                        components;
        private System.Windows.Forms.Panel                              mainPanel;
        private System.Windows.Forms.PictureBox                         logoPictureBox;
        private System.Windows.Forms.TabControl                         mainTabs;
        private System.Windows.Forms.TabPage                            connectPage;
        private System.Windows.Forms.TabPage                            mainTabPage;
        private System.Windows.Forms.TabPage                            resultTabPage;
        internal System.Windows.Forms.Label                             statusLabel;
        internal System.Windows.Forms.TableLayoutPanel                  layoutPanel;
        internal System.Windows.Forms.Label                             barcodeStatusLabel;
        internal System.Windows.Forms.Label                             connectionLabel;
        internal System.Windows.Forms.Label                             coreStatusLabel;
        internal System.Windows.Forms.Label                             versionLabel;
        internal System.Windows.Forms.Button                            connectButton;
        internal System.Windows.Forms.Timer                             PollTimer;
        internal System.Windows.Forms.ContextMenuStrip                  contextMenu;
        internal System.Windows.Forms.ToolStripMenuItem                 showMenuItem;
        internal System.Windows.Forms.ToolStripSeparator                menuSeparator;
        internal System.Windows.Forms.ToolStripMenuItem                 exitMenuItem;
        internal System.Windows.Forms.Label                             messageLabel2;
        private System.Windows.Forms.Label                              detailLabel;
        internal System.Windows.Forms.Label                             ErrorLabel;
        internal System.Windows.Forms.Button                            actionButton;
        internal System.Windows.Forms.Button                            clearButton;
        internal System.Windows.Forms.Label                             InfoLabel;
        internal System.Windows.Forms.Label                             TagDetailsLabel;
        internal System.Windows.Forms.Label                             ReadingLabel;
        private System.Windows.Forms.PictureBox                         statusPictureBox;
        #endregion

        #region Local Controls
        /// <summary>
        /// Starts as a reader with no event handlers; ConnectRfid replaces it with a wired
        /// instance, and DisconnectRfid sets it to null, which RFIDReady reports as not ready.
        /// </summary>
        private MxeControl                                              rfidReader                  = new MxeControl();
        #endregion

        #region Miscellaneous
        /// <summary>
        /// Empty until OnLoad fills it from DetectUSBReader; ConnectRfid starts the reader only
        /// when this is non-empty.
        /// </summary>
        private string                                                  readerAddress               = string.Empty;
        #endregion
        #endregion Member Declarations
        #region Constructors
        public frmMain()      // Constructor
        {
            InitializeComponent();

            // Set after InitializeComponent so these values override whatever the designer
            // assigned.
            this.WindowState                                = FormWindowState.Maximized;
            this.mainTabs.SizeMode                          = TabSizeMode.FillToRight;
            this.mainTabs.ItemSize                          = new Size(40, 30);
        }
        #endregion Constructors
        #region Helper Methods
        /// <summary>
        /// Checks the reader, then the core client, then the scanners, and stops at the first that
        /// is not up. For example, with the reader and core connected but ScannerCount at 0, the
        /// result is false.
        /// </summary>
        public bool AppReady
        {
            get
            {
                if (this.RFIDReady)
                {
                    if (this.CoreConnected)
                    {
                        return this.BarcodeConnected;
                    }
                }
                return false;
            }
        }
        public bool RFIDReady
        {
            get
            {
                if (this.rfidReader == null)
                {
                    return false;
                }

                return this.rfidReader.IsConnected;
            }
        }
        public bool CoreConnected
        {
            get
            {
                if (this.coreClient == null)
                {
                    return false;
                }

                return this.coreClient.IsConnected;
            }
        }
        public bool BarcodeConnected
        {
            get
            {
                if (this.barcodeEngine == null)
                {
                    return false;
                }

                // An engine that exists but has zero scanners still counts as not connected.
                return this.barcodeEngine.ScannerCount > 0;
            }
        }
        #endregion Helper Methods
        #region Event Handlers
        #region Form
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            this.Activate();

            // These are cleared before the try block, so they are blank even if a later step
            // throws.
            this.ErrorLabel.Text                = null;
            this.TagDetailsLabel.Text           = null;
            this.ReadingLabel.Text              = null;

            try
            {
                this.versionLabel.Text          = string.Format("Version: {0} ({1})", NorthernApex.Services.GetVersion());

                // These run before ConnectBarcode and ConnectRfid, so they show the state from
                // before any connection attempt.
                this.UpdateMxeStatus();
                this.UpdateBarcodeStatus();
                this.UpdateCoreStatus();

                this.statusLabel.Text           = Resources.Version;

                // Detects the serial number of the attached USB reader. When one is found, it is
                // copied into RFIDSerialNumber and the settings are written back.
                MxeControl.DetectUSBReader(out this.readerAddress);
                // An empty result leaves the stored configuration untouched, and ConnectRfid later
                // skips Start.
                if (!string.IsNullOrEmpty(this.readerAddress))
                {
                    App.Configuration.RFIDSerialNumber = this.readerAddress;
                    App.Configuration.Write();
                }

                // WriteSuccessScreenClear_Seconds is in seconds and the timer takes milliseconds. For example, 0.5
                // becomes 500 and 2 becomes 2000. The cast truncates, so 0.0015 becomes 1.
                this.PollTimer.Interval = (int)(App.Configuration.WriteSuccessScreenClear_Seconds * 1000.0);

                // Barcode comes before RFID, and ConnectRfid depends on readerAddress being set
                // above. An exception at any earlier step skips every remaining step, including
                // these connects, and is only logged.
                this.ConnectBarcode();
                this.ConnectRfid();
            }
            catch (Exception ex)
            {
                Log.AddEvent(LogLevel.Exception, "{0} ({1}): {2}", this.Name, "OnLoad", ex);
            }
        }
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only the barcode engine is unsubscribed and closed directly; the core client and
            // reader go to ThreadManager with a 500 ms timeout, and the core client may still be
            // null there.
            base.OnFormClosing(e);

            this.DisconnectBarcode();

            ThreadManager.StopAll(500, coreClient, rfidReader);
        }
        #endregion
        #region Private Methods
        private void ConnectRfid()
        {
            try
            {
                // A reader that is already running is stopped, then the code waits 500 ms before
                // the field is replaced with a new instance.
                if (this.rfidReader != null)
                {
                    if (this.rfidReader.IsRunning)
                    {
                        this.rfidReader.Stop();
                    }
                    System.Threading.Thread.Sleep(500);
                    this.rfidReader = null;
                }

                this.rfidReader = new MxeControl();
                // All four handlers are attached before Start, so events raised as soon as the
                // reader runs reach this form.
                this.rfidReader.ConnectionStatusChanged += new MxeControl.ConnectionStatusChangedDelegate(this.OnMxeConnectionChanged);
                this.rfidReader.RFIDProcessTimeout      += new MxeControl.RFIDProcessTimeoutDelegate(this.OnRfidProcessTimeout);
                this.rfidReader.RFIDTagsRead            += new MxeControl.RFIDTagsReadDelegate(this.OnRfidTagsRead);
                this.rfidReader.TagWriteResponse        += new MxeControl.TagWriteResponseDelegate(this.OnTagWriteResponse);

                // With no serial number the reader is created and wired but not started.
                if (!string.IsNullOrEmpty(this.readerAddress))
                {
                    this.rfidReader.SerialNumber = this.readerAddress;
                    this.rfidReader.Antenna = Antennas.Antenna1;
                    this.rfidReader.Start();
                }
            }
            catch (Exception ex)
            {
                // The tag logged here is OpenReader, not the method name.
                Log.AddEvent(LogLevel.Exception, "{0} ({1}): {2}", this.Name, "OpenReader", ex);
            }
        }
        private void DisconnectRfid()
        {
            try
            {
                if (this.rfidReader != null)
                {
                    // Removal uses new delegate instances; .NET matches them by target and method,
                    // so these detach the handlers added in ConnectRfid.
                    this.rfidReader.ConnectionStatusChanged -= new MxeControl.ConnectionStatusChangedDelegate(this.OnMxeConnectionChanged);
                    this.rfidReader.RFIDProcessTimeout      -= new MxeControl.RFIDProcessTimeoutDelegate(this.OnRfidProcessTimeout);
                    this.rfidReader.RFIDTagsRead            -= new MxeControl.RFIDTagsReadDelegate(this.OnRfidTagsRead);
                    this.rfidReader.TagWriteResponse        -= new MxeControl.TagWriteResponseDelegate(this.OnTagWriteResponse);
                    this.rfidReader.Stop(1000);
                }
                // The field is nulled even when it was already null. If Stop or a removal throws
                // first, this line is skipped and the field keeps the old reader.
                this.rfidReader = null;
            }
            catch (Exception ex)
            {
                Log.AddEvent(LogLevel.Exception, "{0} ({1}): {2}", this.Name, "CloseReader", ex);
            }
        }
        private void ConnectBarcode()        // Create and attach event handlers to the barcode scanner.
        {
            try
            {
                // Each call makes a new engine. The return value of Open is kept in a local and
                // not checked, and the handlers are attached after Open.
                this.barcodeEngine = new BarcodeEngine();
                int scannerConnected = this.barcodeEngine.Open();

                this.barcodeEngine.ScannerConnectionChange += new BarcodeEngine.ScannerConnectionChangeDelegate(this.OnScannerConnectionChanged);
                this.barcodeEngine.BarcodeRead             += new BarcodeEngine.BarcodeReadDelegate(this.OnBarcodeRead);

                if (this.barcodeEngine.ScannerCount > 0)
                {
                    foreach (scanner r in barcodeEngine.Scanners)
                    {
                        this.activeScanner = r;

                        // Scanners whose model number contains the resource string are put into
                        // SNAPI host mode; every other scanner is claimed by its ID.
                        if (r.ModelNumber.Contains(Resources.scanner_ImagerSocket))
                        {
                            barcodeEngine.SetHostMode(r.ScannerID, USBHostMode.Snapi, false, false);
                        }
                        else
                        {
                            barcodeEngine.ClaimScanner(this.activeScanner.ScannerID);
                        }
                    }
                    // Status is refreshed here only when at least one scanner exists; with none,
                    // the label keeps its earlier text.
                    this.UpdateBarcodeStatus();
                }
            }
            catch (Exception ex)
            {
                Log.AddEvent(LogLevel.Exception, "{0} ({1}): {2}", this.Name, "CreateScanner", ex);
            }
        }
        private void DisconnectBarcode()
        {
            try
            {
                if (this.barcodeEngine != null)
                {
                    this.barcodeEngine.ScannerConnectionChange -= new BarcodeEngine.ScannerConnectionChangeDelegate(this.OnScannerConnectionChanged);
                    this.barcodeEngine.BarcodeRead             -= new BarcodeEngine.BarcodeReadDelegate(this.OnBarcodeRead);

                    // Close runs after unsubscribing, but the field is not reset, so afterwards
                    // BarcodeConnected depends on what ScannerCount reports.
                    this.barcodeEngine.Close();
                }
            }
            catch (Exception ex)
            {
                Log.AddEvent(LogLevel.Exception, "{0} ({1}): {2}", this.Name, "CloseScanner", ex);
            }
        }

        private void ConnectCore()         // Create and attach event handlers to the GalaxyTrack CoreSystem.
        {
            // The first call builds and starts the client. Later calls reuse it through Reconnect,
            // reading CoreIPAdrs and CorePort from the configuration again each time.
            if (coreClient == null)
            {
                // Uses rfidReader.SerialNumber, so rfidReader must already exist when this is
                // called.
                coreClient = new CoreClientControl(App.Configuration.CoreIPAdrs, App.Configuration.CorePort, rfidReader.SerialNumber);

                this.coreClient.ConnectionStatusChanged += new CoreClientControl.ConnectionStatusChangedDelegate(this.OnConnectionStatusChanged);
                this.coreClient.AuthenticationChanged   += new CoreClientControl.AuthenticationChangedDelegate(this.OnAuthenticationChanged);

                // Options are set before Start so they apply from the first connection.
                this.coreClient.SetOptions(false, false);

                this.coreClient.Start();
            }
            else
            {
                // Reconnect keeps the handlers attached on the first call, so they are not added
                // again.
                this.coreClient.Reconnect(App.Configuration.CoreIPAdrs, App.Configuration.CorePort, rfidReader.SerialNumber);
            }
        }
        #endregion Private Methods
        #endregion Event Handlers
    }
}
