/*
 * Holds the process-wide settings object and the per-version folder where it is stored. The static
 * constructor opens the log and then loads the settings. If loading throws, it renames the
 * settings file aside with a timestamp, reopens the log, loads again and logs the original error.
 * GetDataFolder builds and caches the folder that AppConfig's provider writes into.
 */
using NorthernApex;
using NorthernApex.Logger;
using System;
using Westwind.Utilities;
using Westwind.Utilities.Configuration;
using System.Configuration;
using System.Windows.Forms;
using System.IO;

namespace GalaxyTrack.Pridanor.BayTagInit
{
	public static class App
	{
		private static AppConfig _Config = new AppConfig();
		static string _SpecialFolderPath = null;
		static App()
		{
			Log.Open(Log.BuildName());
			try
			{
				Configuration.Initialize(null, null, null);
			}
			catch (Exception ex)
			{
				var configFile = ((JsonFileConfigurationProvider<AppConfig>)Configuration.Provider).JsonConfigurationFile;

				// The backup sits in the same folder and is named from the product namespace, a
				// yyyyMMddHHmmss timestamp and ".json".
				var backupFile = Path.Combine(Path.GetDirectoryName(configFile), String.Format("{0}.{1:yyyyMMddHHmmss}.json", AppConfig.ProductNamespace, DateTime.Now));
				File.Move(configFile, backupFile);
				Log.Open(Log.BuildName());
				Configuration.Initialize(null, null, null);
				Log.AddEvent(LogLevel.Normal, Global.MSG_CONFIGERR, ex);
			}
		}
		public static AppConfig Configuration { get { return _Config; } set { _Config = value; } }

		internal static string GetDataFolder()
		{
			if (_SpecialFolderPath == null)
			{
				_SpecialFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				_SpecialFolderPath = Path.Combine(_SpecialFolderPath, AppConfig.ProductNamespace);
				_SpecialFolderPath = Path.Combine(_SpecialFolderPath, AppConfig.AssemblyInfo.Version.ToString(3));
			}
			return _SpecialFolderPath;
		}
	}
}
