/*
 * Defines the settings object that the configuration library stores as JSON. The constructor fills
 * most properties from the constants and literals in SetDefaults. OnCreateDefaultProvider supplies
 * a JSON file provider whose file lives in App.GetDataFolder, creating that folder first. App's
 * static constructor depends on this provider type when it casts Configuration.Provider to find
 * the file to back up.
 */
using Westwind.Utilities.Configuration;
using NorthernApex;
using System.Drawing;
using System.Windows.Forms;
using GalaxyTrack.Pridanor.BayTagInit;
using System;

namespace GalaxyTrack.Pridanor.BayTagInit
{
	public partial class AppConfig : AppConfiguration
	{
		/// <summary>
		/// Serves as the settings folder name, the JSON file name and the prefix of backup files
		/// made in App.
		/// </summary>
		internal const string ProductNamespace = "GalaxyTrack.Pridanor.BayTagInit";

		#region fields
		const bool DEFAULT_VERBOSELOGGING_ENABLED = false;					//Verbose (Diagnostic) logging (for System Admins)
		const string DEFAULT_USER_ID = "USER_ID_PLACEHOLDER";	//The user login ID
		const string DEFAULT_USER_PASS = "USER_PASSWORD_PLACEHOLDER";//The user password
		const string DEFAULT_USER_HOMEID = "USER_HOMEID_PLACEHOLDER";//The 'Home Page ID

		const string DEFAULT_SERIAL_NUMBER = "";							//The desired RFID Fixed Reader serial number
		const double DEFAULT_TX_DBM = 21.0;									//The desired RFID Reader TX output (dBm)
		const string DEFAULT_CORE_ENDPOINT_NAME = "netTcp_Core";
		const string DEFAULT_CORE_REMOTE_URI = "net.tcp://core-host.example:20051/GalaxyTrack/Core";
		const string DEFAULT_BAYTAG_WAREHOUSE_CODE = "001";
		const byte DEFAULT_BAYTAG_ANTCONFIG = 0;
		const double DEFAULT_TIMEOUTSCAN  = 5;								//Time to stop scanning inventory for locator tag by default seconds
		const double DEFAULT_TIMEOUTWRITE = 3.5;								//Time to stop trying to write data to locator tags by default seconds
		#endregion
		public AppConfig()
		{
			// Every new instance starts from defaults before any stored values are applied.
			SetDefaults();
		}

		public bool VerboseLoggingEnabled { get; set; }
		public Point Location { get; set; }
		public FormWindowState WindowState { get; set; }
		public string InstalledResourceCode { get; set; }
		public string InstalledResourceCode2 { get; set; }
		public string InstalledResourceCode3 { get; set; }
		public string RFIDSerialNumber { get; set; }
		public double TxPower_dBm { get; set; }
		public double RFIDWriteTimeout_Seconds { get; set; }
		public double WriteSuccessScreenClear_Seconds { get; set; }
		public string CoreIPAdrs { get; set; }
		public int CorePort { get; set; }
		public string CoreEndpointName { get; set; }
		public string CoreRemoteUri { get; set; }
		public string BayTag_Warehouse { get; set; }
		public byte BayTag_AntConfig { get; set; }
		/// <summary>
		/// 1000 * 60 * 8.5 = 510000 ms, which is 8.5 minutes; this becomes the default
		/// InactivityTimeout.
		/// </summary>
		readonly TimeSpan INACTIVITY_CLOSE_TIME = TimeSpan.FromMilliseconds(1000 * 60 * 8.5);
		public TimeSpan InactivityTimeout { get; set; }
		public string Password { get; set; }
		public string ServerAddress { get; set; }
		public string LogFolder { get; set; }
		public int Port { get; set; }
		public int Host { get; set; }
		public int Interval { get; set; }
		public int Access { get; set; }
		/// <summary>
		/// InstalledResourceCode2 and InstalledResourceCode3 are not assigned here, so they stay
		/// null on a fresh instance.
		/// </summary>
		public void SetDefaults()
		{
			VerboseLoggingEnabled = DEFAULT_VERBOSELOGGING_ENABLED;
			Location = new Point(650, 0);
			WindowState = FormWindowState.Maximized;
			RFIDSerialNumber = DEFAULT_SERIAL_NUMBER;
			TxPower_dBm = DEFAULT_TX_DBM;
			RFIDWriteTimeout_Seconds = DEFAULT_TIMEOUTWRITE;
			WriteSuccessScreenClear_Seconds = 90;
			InstalledResourceCode = "";
			// CoreIPAdrs and ServerAddress share the Global.LOCALHOST_IP default, and CorePort and
			// Port share Global.COREPRT_DFLT.
			CoreIPAdrs = Global.LOCALHOST_IP;
			CorePort = Global.COREPRT_DFLT;
			CoreEndpointName = DEFAULT_CORE_ENDPOINT_NAME;
			CoreRemoteUri = DEFAULT_CORE_REMOTE_URI;
			BayTag_Warehouse = DEFAULT_BAYTAG_WAREHOUSE_CODE;
			BayTag_AntConfig = DEFAULT_BAYTAG_ANTCONFIG;
			InactivityTimeout = INACTIVITY_CLOSE_TIME;
			Password = DEFAULT_USER_PASS;
			ServerAddress = Global.LOCALHOST_IP;
			LogFolder = "";
			Port = Global.COREPRT_DFLT;
			Host = 0;
			Interval = 60;
			Access = 0;
		}

		protected override IConfigurationProvider OnCreateDefaultProvider(string sectionName, object configData)
		{
			var dir = App.GetDataFolder();
			// The folder must exist before the provider can write the settings file into it.
			if (!System.IO.Directory.Exists(dir))
				System.IO.Directory.CreateDirectory(dir);
			var provider = new JsonFileConfigurationProvider<AppConfig>();
			provider.ConfigurationSection = sectionName;
			// The file name is the product namespace itself, with no extension added here.
			provider.JsonConfigurationFile = System.IO.Path.Combine(dir, ProductNamespace);
			provider.PropertiesToEncrypt = "uiconfig";
			provider.ErrorMessage = "";
			return provider;
		}
	}
}
